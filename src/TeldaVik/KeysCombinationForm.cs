using System;
using System.Windows.Forms;

namespace TeldaVik
{
    public class KeysCombinationForm : Form
    {
        public string Value { get; private set; }

        public KeysCombinationForm(string current)
        {
            throw new NotImplementedException();
        }
    }
}
