/*
 * Wraps a native activation library behind one managed class. Each public method fills the shared
 * ActivationExchangeBlock field with pointers, calls IoActivationCallback with a numeric selector,
 * and turns the native result or response pointer into a managed value. OpenProtection has to
 * succeed first, because it stores the handle from the response slot, and every later call passes
 * that handle in parameter1. Strings cross the boundary as ANSI text in unmanaged memory. Demo
 * queries give the native side the address of a local DemoStateStruct to fill in.
 */
#region

using System;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace ActivationWrapper
{
    public enum AuthorizationState
    {
        DeAuthorized = 100,
        NotAuthorized = 200,
        AuthorizedDemo = 201,
        AuthorizedFull = 202,
        OEMPreActivated = 203,
        DemoExpired = 204
    }

    public enum DemoState
    {
        demoStateTransfered = -200,
        demoStateDemoExpired = -100,
        demoStateMaxLaunchCountReached = -99,
        demoStateUnknown = -98,
        demoStateError = -97,
        ForbiddenByMachineParameters = -96,
        demoStateAllowed = 0
    }

    public enum DemoWarningDisplay
    {
        Always,
        Daily,
        Never
    }

    public enum ProtectionError
    {
        kErrorNone = 0,
        kErrorGeneric = 1,
        kUnsupported = 2,
        kExtensionNotFound = 3,
        kOptionIsNotSupported = 4,
        kErrorBase = 100
    }

    /// <summary>
    /// The methods pass these values as integer literals rather than enum members, for example 107
    /// in IsAuthorized for kCheckIsAuthorized, so renumbering a member here does not change what is
    /// sent.
    /// </summary>
    public enum ActivationSelector
    {
        kTest = 0,
        kInitService = 101,
        kCloseService = 102,
        kGetChallenge = 103,
        kAuthorize = 104,
        kDeauthorize = 105,
        kDemoState = 106,
        kCheckIsAuthorized = 107,
        kCheckSpecificOption = 108,
        kGatherInfo = 109,
        kStartDemo = 110,
        kGetMachineID = 111,
        kIsOldFilmPackActivated = 112,
        kGetDeveloperData = 113
    }

    public class SoftwareProtection
    {
        [DllImport("ActivationServices.dll")]
        static extern int IoActivationCallback(int selector, ref ActivationExchangeBlock param);

        /// <summary>
        /// Reused by every call. Slots a method does not set still hold whatever the previous call
        /// left in them.
        /// </summary>
        private ActivationExchangeBlock param;
        /// <summary>
        /// Handle taken from the response slot when OpenProtection succeeds; it stays null until
        /// then.
        /// </summary>
        private unsafe void* ilokRef;
        private int prodID;
        private DemoWarningDisplay demoWarning;

        public SoftwareProtection()
        {
            param = new ActivationExchangeBlock();
            // Stays -1 until OpenProtection stores the product ID.
            prodID = -1;
        }

        public unsafe AuthorizationState IsAuthorized()
        {
            AuthorizationState state = AuthorizationState.NotAuthorized;

            this.param.parameter1 = this.ilokRef;
            this.param.parameter2 = null;
			// The native result is cast straight to AuthorizationState, so codes other than 100
			// and 200 to 204 come back as unnamed enum values.
			int result = IoActivationCallback(107, ref param);
            state = (AuthorizationState) result;

            return state;
        }

        public unsafe int OpenProtection(int productID)
        {
            this.prodID = productID;
            int resultCode = 0;

            // Four bytes of unmanaged memory hold the product ID as a native int, and parameter1
            // points at them.
            this.param.parameter1 = (void*) System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            *((int*) this.param.parameter1) = productID;
            resultCode = IoActivationCallback(101, ref this.param);

            // Only a zero result is treated as success. On any other code, ilokRef keeps its
            // previous value and the code is returned to the caller.
            if (resultCode == 0)
            {
                this.ilokRef = this.param.response;
            }

            return resultCode;
        }

        public unsafe void CloseProtection()
        {
            this.param.parameter1 = this.ilokRef;
            this.param.parameter2 = null;
          	IoActivationCallback(102, ref this.param);
        }

        public unsafe string GetChallengeCode()
        {
            string res = "";

            this.param.parameter1 = this.ilokRef;

            int result = IoActivationCallback(103, ref this.param);

            if (result == 0)
            {
                // The response pointer is read as ANSI text and is not freed here. A nonzero
                // result yields an empty string.
                res = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr) this.param.response);
            }
            return res;
        }

        public unsafe int Authorize(string responseCode)
        {
            this.param.parameter1 = this.ilokRef;

            // The response code is copied into unmanaged ANSI memory, and parameter2 carries its
            // address.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(responseCode);
            this.param.parameter2 = ptr.ToPointer();
            return IoActivationCallback(104, ref param);
        }

        public unsafe string GetMachineID()
        {
            string machID = "";

            this.param.parameter1 = this.ilokRef;
            int result = IoActivationCallback(111, ref this.param);
            if (result == 0)
            {
                IntPtr ptr = new IntPtr(this.param.response);
                machID = Marshal.PtrToStringAnsi(ptr);
                // Unlike GetChallengeCode, this method frees the response buffer with FreeHGlobal
                // once the string has been copied.
                Marshal.FreeHGlobal(ptr);
            }

            return machID;
        }

        public unsafe string GetDeveloperData()
        {
            string devData = "";

            this.param.parameter1 = this.ilokRef;
            // A 255-byte buffer is supplied for the native side to write into. It is freed after
            // the call whether or not the call succeeded.
            this.param.parameter2 = (void*) System.Runtime.InteropServices.Marshal.AllocHGlobal(255);
            int result = IoActivationCallback(113, ref this.param);
            if (result == 0)
            {
                string b64 = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr) this.param.parameter2);
                // The buffer holds Base64 text, which is decoded to bytes and then read as UTF-8.
                // Text that is not valid Base64 makes Convert.FromBase64String throw.
                devData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(b64));
            }

            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr) this.param.parameter2);
            return devData;
        }

        public unsafe int DeAuthorize()
        {
            this.param.parameter1 = this.ilokRef;

            return IoActivationCallback(105, ref this.param);
        }

        public unsafe DemoStateStruct CheckDemo()
        {
            DemoStateStruct returnBlock = new DemoStateStruct();

            this.param.parameter1 = this.ilokRef;
            // The native side writes the demo status into this local struct through its address.
            // The struct holds only an enum and ints, so taking its address needs no pinning.
            this.param.parameter2 = (void*)&returnBlock;
            int result = IoActivationCallback(106, ref this.param);
            if(result != 0)
            {
                // Only state is overwritten on failure. remainingDays and remainingLaunches keep
                // zero unless the native side wrote them.
                returnBlock.state = DemoState.demoStateError;
            }  
            
            return returnBlock;
        }

        public DemoWarningDisplay DemoWarning
        {
            get
            {
                return this.demoWarning;
            }

            set
            {
                this.demoWarning = value;
            }
        }

        public unsafe ProtectionError CheckOption(int optionID)
        {            
            this.param.parameter1 = this.ilokRef;			
            // The option ID travels as the pointer value itself, not as an address: option 5
            // becomes pointer value 5.
            this.param.parameter2 = (void*)optionID;
			// A result of 0 maps to kErrorNone.
			return (ProtectionError) IoActivationCallback(108, ref param);
        }

        public unsafe DemoStateStruct StartDemo()
        {
            DemoStateStruct block = new DemoStateStruct();

            this.param.parameter1 = this.ilokRef;            
            this.param.parameter2 = (void*)&block;
            // Follows the same pattern as CheckDemo, but with selector 110 and a fresh struct.
            int result = IoActivationCallback(110, ref this.param);

            if (result != 0)
            {
                block.state = DemoState.demoStateError;
            }            

            return block;
        }
    }

    public struct DemoStateStruct
    {
        public DemoState state;
        public int remainingDays;
        public int remainingLaunches;
    }

    /// <summary>
    /// C# lays out structs sequentially by default, so this is three pointer-sized slots in this
    /// order. The native side reads the two parameters and writes response by position.
    /// </summary>
    public struct ActivationExchangeBlock
    {
        public unsafe void* parameter1;
        public unsafe void* parameter2;
        public unsafe void* response;
    }
}
