/*
 * Wraps a named Win32 mutex, created with a security descriptor built from an SDDL string, as a
 * WaitHandle so callers can use the inherited WaitOne and Close on it. The constructor first
 * builds the security attributes. It then creates the mutex, or opens it if it already exists,
 * without taking ownership, and records whether it was newly created. It frees the descriptor and
 * stores the handle. Ownership comes only from WaitOne, which ReleaseMutex then gives back.
 */
namespace renrelio.vbecs.GUI.controls
{
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using System.Runtime.InteropServices;

    /// <summary>
    /// SharedWin32Mutex extends System.Threading.WaitHandle and allows specifying rights
    /// for other user (i.e. a non administrator). 
    /// </summary>
    public class SharedWin32Mutex : System.Threading.WaitHandle
    {
        protected class Win32Helper
        {
            public const uint SYNCHRONIZE = 0x00100000;
            public const uint SDDL_REVISION_1 = 1;
            /// <summary>
            /// Compared with the last Win32 error after CreateMutex to tell an opened mutex from a
            /// new one.
            /// </summary>
            public const uint ERROR_ALREADY_EXISTS = 183;

            /// <summary>
            /// Passed by ref to native code, so the fields must stay in this order and layout.
            /// </summary>
            public struct SECURITY_ATTRIBUTES
            {
                public int    nLength;
                public IntPtr lpSecurityDescriptor;
                public bool   bInheritHandle;
            }

            /// <summary>
            /// SetLastError = true is what lets Marshal.GetLastWin32Error report CreateMutex's
            /// error code.
            /// </summary>
            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern IntPtr CreateMutex(
                ref SECURITY_ATTRIBUTES mutexAttributes, [MarshalAs(UnmanagedType.Bool)] bool bInitialOwner, string lpName);

            [DllImport("kernel32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool ReleaseMutex(IntPtr hMutex);

            [DllImport("kernel32.dll")]
            public static extern uint LocalFree(IntPtr hMem);

            /// <summary>
            /// On success the descriptor is allocated in native memory that the caller must release
            /// with LocalFree.
            /// </summary>
            [DllImport("Advapi32.dll")]
            public static extern bool ConvertStringSecurityDescriptorToSecurityDescriptor(string StringSecurityDescriptor, uint StringSDRevision, ref IntPtr SecurityDescriptor, ref int SecurityDescriptorSize);
        }

        /// <summary>
        /// Security discriptor granting all access to everyone.
        /// </summary>
        protected const string      MUTEX_ALL_ACCESS_FOR_EVERYONE_STRING_SECURITY_DESCRIPTOR = @"D:(A;NP;0x001f0001;;;WD)";
        /// <summary>
        /// Set once in the first constructor and handed out by the overload with the out parameter.
        /// </summary>
        private   bool              _createdNew;

        public SharedWin32Mutex(string name)
        {
            if ( name == null )
                throw new ArgumentNullException( "name" );

            Win32Helper.SECURITY_ATTRIBUTES                 mutexSecurityAttributes = CreateMutexForEveryOneSecurityAttributes();

            // CreateMutex is an atmoic operation. The handle won't be returned unless
            // the call succeeds in creating the mutex or opens an existing mutex.
            // If the Marshal.GetLastWin32Error() is ERROR_ALREADY_EXISTS then
            // the handle represents an existing mutex and the caller does not
            // have initial ownership of the mutex.
            IntPtr handle   = Win32Helper.CreateMutex( ref mutexSecurityAttributes, false, name );

            // For example, if another process already made a mutex with this name, the error is
            // 183 and this is false.
            _createdNew = ( Marshal.GetLastWin32Error() != Win32Helper.ERROR_ALREADY_EXISTS );

            // The descriptor is freed before the handle check, so it is released on the failure
            // path as well.
            Win32Helper.LocalFree(mutexSecurityAttributes.lpSecurityDescriptor);

            if ( handle == IntPtr.Zero )
                throw new ApplicationException( "UnableToCreateOrOpenWin32Mutex" );

            // Assigning Handle is what makes the inherited WaitOne and Close act on this mutex.
            Handle    = handle;
        }

        public SharedWin32Mutex(string name, out bool createdNew)
            : this( name )
        {
            // Runs after the chained constructor, so _createdNew is already set.
            createdNew  = _createdNew;
        }

        public void ReleaseMutex()
        {
            if  ( Handle == IntPtr.Zero )
                throw new ApplicationException( "UnableToReleaseWin32Mutex" );

            // The Boolean result of the native call is ignored.
            Win32Helper.ReleaseMutex( Handle ); 
        }

        /// <summary>
        /// Returns attributes with an inheritable handle; the caller owns lpSecurityDescriptor and
        /// must free it. Throws if the SDDL string cannot be converted.
        /// </summary>
        protected Win32Helper.SECURITY_ATTRIBUTES CreateMutexForEveryOneSecurityAttributes()
        {
            Win32Helper.SECURITY_ATTRIBUTES mutexSecurityAttributes = new Win32Helper.SECURITY_ATTRIBUTES();
            // Win32 reads nLength as the structure's size in bytes.
            mutexSecurityAttributes.nLength                         = Marshal.SizeOf( mutexSecurityAttributes );
            mutexSecurityAttributes.bInheritHandle                  = true;
		    mutexSecurityAttributes.lpSecurityDescriptor		    = IntPtr.Zero;
            int securityDescriptorSize                              = 0;

		    if  ( !( Win32Helper.ConvertStringSecurityDescriptorToSecurityDescriptor( MUTEX_ALL_ACCESS_FOR_EVERYONE_STRING_SECURITY_DESCRIPTOR, Win32Helper.SDDL_REVISION_1, ref mutexSecurityAttributes.lpSecurityDescriptor, ref securityDescriptorSize ) ) )
				throw new ApplicationException( "FailedToCreateSecurityDescriptorForWin32Mutex" );

            return mutexSecurityAttributes;
        }
    }
}
