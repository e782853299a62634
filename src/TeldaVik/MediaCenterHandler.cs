using System;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class MediaCenterHandler
    {
        public static void HandleCommand(NetworkHandlerCommon.Control control)
        {
            throw new NotImplementedException();
        }
    }
}
