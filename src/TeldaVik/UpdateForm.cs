using System;
using System.Windows.Forms;

namespace TeldaVik
{
    public class UpdateForm : Form
    {
        public UpdateForm()
        {
            throw new NotImplementedException();
        }
    }
}
