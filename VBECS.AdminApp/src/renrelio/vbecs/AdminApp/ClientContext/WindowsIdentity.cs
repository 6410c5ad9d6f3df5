/*
 * Reports the logon user name by reading Environment.UserName on each access.
 */
using System;
using VBECS.Common2.ClientContext;

namespace renrelio.vbecs.AdminApp.ClientContext
{
    public class WindowsIdentity : IOSIdentity
    {
        public String LogonUserName => Environment.UserName;
    }
}
