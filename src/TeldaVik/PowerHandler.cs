using System;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class PowerHandler
    {
        public static void Shutdown(int seconds)
        {
            throw new NotImplementedException();
        }

        public static void Restart()
        {
            throw new NotImplementedException();
        }

        public static void Logout()
        {
            throw new NotImplementedException();
        }

        public static void Hibernate()
        {
            throw new NotImplementedException();
        }

        public static void Sleep()
        {
            throw new NotImplementedException();
        }

        public static void MonitorOff()
        {
            throw new NotImplementedException();
        }

        public static void MonitorOn()
        {
            throw new NotImplementedException();
        }
    }
}
