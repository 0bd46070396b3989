/*
 * Wraps a native image-processing library that is loaded at run time. The constructor loads the
 * module from a path, and each public method looks up one named export with GetProcAddress, wraps
 * its address in the matching delegate type declared at the top, and forwards its arguments.
 * Export addresses are never cached, so every call repeats the lookup. When the module or the
 * export is missing, a method returns a default value (null, false, 0, IntPtr.Zero or
 * NOT_AVAILABLE) instead of throwing, and the methods from AcceptImage through AddSoftwareTag also
 * catch every exception. CreateProxySuite returns the ptrRef handle that SetParameters,
 * ApplyFilters, ComputeGrainSize and CleanupProxySuite take, while LoadExifFromFile returns the
 * pExif handle that FreeExif and ApplyScreenProfileToBGRA32Or64Bits take.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.Util;
using PlugInBase;



namespace FilmPackPlugin
{
    /// <summary>
    /// Each delegate mirrors the signature of one native export. None carries an
    /// UnmanagedFunctionPointer attribute, so the marshaller uses the platform's default calling
    /// convention, and bool parameters and results cross as 4-byte Win32 BOOL values. The native
    /// side must match both.
    /// </summary>
    public unsafe delegate void* CreateProxySuiteDelegate(int w, int h);
    public unsafe delegate void CleanupProxySuiteDelegate(void* ptrRef);
    /// <summary>
    /// All but the last of these eleven arguments are int, so reordering them here or in the export
    /// compiles cleanly but silently hands the library swapped values.
    /// </summary>
    public unsafe delegate void SetParametersDelegate(void* ptrRef, int cat, int profile, int contrast, int saturation, int bwsepia,
                                           int grain_profile, int grain_intensity, int grain_format,
                                           int grain_Size, bool activated);
    /// <summary>
    /// bitmapData is a raw address. Any managed buffer behind it must stay pinned for the whole
    /// call, because the marshaller passes the pointer through untouched.
    /// </summary>
    public unsafe delegate bool ApplyFiltersDelegate(void* ptrRef, void* bitmapData, int pixelFormat, int stride, int zoneWidth, int zoneHeight, int channelBitCount);
    /// <summary>
    /// Several delegates share their names with wrapper methods below. In type positions such as
    /// variable declarations and typeof, the name resolves to this namespace-level delegate and not
    /// to the method.
    /// </summary>
    public unsafe delegate bool ApplyEffectsToLANDEZAImage(void *pObject, void *pLANDEZAImage);
    public unsafe delegate int ComputeGrainSizeDelegate(void* ptrRef, int format, int maxSize);
    /// <summary>
    /// pScreenProfileName receives a NUL-terminated UTF-16 buffer that the wrapper method allocates
    /// and frees around the call.
    /// </summary>
    public unsafe delegate bool ApplyScreenProfileToBGRA32Or64Bits(void *pExif, void *pScreenProfileName, void *pObject, void *pHDC, void *pScan0, int pStride, int pPixelLineWidth, int pLineCount, bool pIs64Bits);
    public unsafe delegate void* LoadExifFromFile(void *pObject, void *pImageFileName);
    public unsafe delegate void FreeExif(void *pObject, void *pExif);
    public unsafe delegate bool AcceptImage(void *pObject, void *pImageFileName);
    public unsafe delegate bool SaveBGRA64BitsToTIFF16Bits(void *pObject, void *pBitmapData, int pStride, int pPixelWidth, int pLineCount, void *pExif, void *pFileName);
    public unsafe delegate void* CreateLANDEZAImageRGB(void *pObject, int pImageWidth, int pImageHeight, bool pIs16Bits);
    public unsafe delegate bool DestroyLANDEZAImage(void *pObject, void *pLANDEZAImage);
    public unsafe delegate void* LoadLANDEZAImageRGB(void *pObject, void *pFileName);
    public unsafe delegate bool SaveLANDEZAImageRGB(void *pObject, void *pLANDEZAImage, void *pFileName, int pJPEGCompressionRatio, bool pTIFFIsCompressed, bool pTIFFForce8Bits);
    /// <summary>
    /// These are out-parameters. The native side writes through the pointers, and for each Byte**
    /// it stores a plane address into the caller's Byte* variable.
    /// </summary>
    public unsafe delegate bool GetLANDEZAImageInfo(void *pObject, void *pLANDEZAImage, Byte **pPlaneR, Byte **pPlaneG, Byte **pPlaneB, int *pImageWidth, int *pImageHeight, int *pStride, bool *pIs16Bits);
    public unsafe delegate bool GetLANDEZAImageSize(void *pObject, void *pLANDEZAImage, int *pImageWidth, int *pImageHeight);
    public unsafe delegate bool ApplyWatermarkToLANDEZAImage(void *pObject, void *pLANDEZAImage);
    public unsafe delegate bool ScaleLANDEZAImage(void *pObject, void *pInputLANDEZAImage, void *pOutputLANDEZAImage);
    public unsafe delegate void *ConvertLANDEZAImageTo8BitsBGRAInterlaced(void *pObject, void *pLANDEZAImage);
    public unsafe delegate void *CloneLANDEZAImage(void *pObject, void *pLANDEZAImage);
    public unsafe delegate void *RotateLANDEZAImage(void *pObject, void *pLANDEZAImage, int pAngleCode);
    public unsafe delegate void *AddSoftwareTag(void *pObject, void *pLANDEZAImage, void *pTagValue);
    /// <summary>
    /// These three delegates take no pointers, so unlike the rest they need no unsafe context.
    /// </summary>
    public delegate void ActivateSoftwareDelegate();
    public delegate void DeActivateSoftwareDelegate();
    /// <summary>
    /// The raw Int32 result is cast to AuthorizationState by GetProtectionStatus.
    /// </summary>
    public delegate Int32 GetProtectionStatusDelegate();

    /// <summary>
    /// Keeps one module handle for its lifetime. Every wrapper reads that handle and none changes
    /// it after the constructor, so all calls on one instance go to the same library.
    /// </summary>
    public class ExecuteDLLFunction
    {
        #region DLL Import

        /// <summary>
        /// Without a CharSet the path is marshalled as ANSI, and the runtime binds to the ANSI
        /// entry point of LoadLibrary.
        /// </summary>
        [DllImport("kernel32")]
        public static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("kernel32")]
        public static extern bool FreeLibrary(IntPtr hLibModule);

        /// <summary>
        /// GetProcAddress exists only in an ANSI form, so CharSet.Ansi matches it. Export names
        /// must be spelled exactly as the library exports them, including case.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        #endregion
        #region variables prive

        /// <summary>
        /// Only the constructor passes this path to LoadLibrary.
        /// </summary>
        private string      _dllfile;
        /// <summary>
        /// Stays zero when LoadLibrary fails. Every wrapper checks this before any lookup, which is
        /// what turns a missing library into default results.
        /// </summary>
        private IntPtr      _dll = IntPtr.Zero;

        #endregion

        #region propriete

        /// <summary>
        /// Only the constructor reads the path, so assigning it later changes the reported value
        /// but not the module that calls go to.
        /// </summary>
        public string dllfile
        {
            get { return _dllfile; }
            set { _dllfile = value; }
        }
        #endregion

        #region methode

        /// <summary>
        /// A failed load is not reported. _dll stays zero, and callers only see the failure as
        /// defaults returned from every method.
        /// </summary>
        public ExecuteDLLFunction(string DLLFile)
        {
            _dllfile = DLLFile;
            _dll = LoadLibrary(_dllfile);

        }

        /// <summary>
        /// Runs on the finalizer thread at a time the collector chooses. Native handles obtained
        /// through this object need their release calls made while it is still reachable, because
        /// those release wrappers depend on the loaded module.
        /// </summary>
        ~ExecuteDLLFunction()
        {
            FreeLibrary(_dll);

        }

        /// <summary>
        /// Returns null both when the module or export is missing and when the native call itself
        /// returns null, so callers cannot tell these cases apart.
        /// </summary>
        public unsafe void* 
        CreateProxySuite(int w, int h)
        {
            IntPtr procaddress;
            void* ptrRef = null;
            CreateProxySuiteDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "CreateProxySuite");
                if (procaddress != IntPtr.Zero)
                {
                    // A fresh delegate is built on every call; this lookup-and-wrap pattern
                    // repeats in each method below.
                    fonction = (CreateProxySuiteDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(CreateProxySuiteDelegate));
                    ptrRef = fonction(w, h);
                }
            }
            return ptrRef;
        }

        /// <summary>
        /// ptrRef is forwarded without a null check. Nothing happens when the module or export is
        /// missing.
        /// </summary>
        public unsafe void
        CleanupProxySuite(void *ptrRef)
        {
            IntPtr procaddress;
            CleanupProxySuiteDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "CleanupProxySuite");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (CleanupProxySuiteDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(CleanupProxySuiteDelegate));
                    fonction(ptrRef);
                }
            }
        }

        /// <summary>
        /// Arguments are forwarded exactly as given, with no range checks. The method returns
        /// nothing, so an absent export goes unnoticed.
        /// </summary>
        public unsafe void 
        SetParameters(void* ptrRef, int cat, int profile, int contrast, int saturation, int bwsepia,
                                           int grain_profile, int grain_intensity, int grain_format,
                                           int grain_Size, bool activated)
        {
            IntPtr procaddress;
            SetParametersDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "SetParameters");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (SetParametersDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(SetParametersDelegate));
                    fonction(ptrRef, cat, profile, contrast, saturation, bwsepia, grain_profile, grain_intensity, grain_format, grain_Size, activated);
                }
            }
        }

        /// <summary>
        /// false means that the module or export is missing or that the native call reported
        /// failure; the result does not say which.
        /// </summary>
        public unsafe bool 
        ApplyFilters(void* ptrRef, void* bitmapData, int pixelFormat, int stride, int zoneWidth, int zoneHeight, int channelBitCount)
        {
            IntPtr procaddress;
            bool res = false;
            ApplyFiltersDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "ApplyFilters");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (ApplyFiltersDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ApplyFiltersDelegate));
                    res = fonction(ptrRef, bitmapData, pixelFormat, stride, zoneWidth, zoneHeight, channelBitCount);
                }
            }
            return res;
        }
        /// <summary>
        /// Unlike the image methods further down, this one has no try/catch, so marshalling
        /// exceptions reach the caller.
        /// </summary>
        public unsafe bool ApplyEffectsToLANDEZAImage(void *pObject, void *pLANDEZAImage)
        {
            IntPtr procaddress;
            bool res = false;
            ApplyEffectsToLANDEZAImage fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "ApplyEffectsToLANDEZAImage");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (ApplyEffectsToLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ApplyEffectsToLANDEZAImage));
                    res = fonction(pObject, pLANDEZAImage);
                }
            }
            return res;
        }
        
        /// <summary>
        /// The fallback is 0, which is also a possible native result, so a zero size does not show
        /// whether the export ran.
        /// </summary>
        public unsafe int
        ComputeGrainSize(void *ptrRef, int format, int maxSize)
        {
            IntPtr procaddress;
            int res = 0;
            ComputeGrainSizeDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "ComputeGrainSize");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (ComputeGrainSizeDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ComputeGrainSizeDelegate));
                    res = fonction(ptrRef, format, maxSize);
                }
            }
            return res;
        }

        /// <summary>
        /// pExif is usually the handle from LoadExifFromFile; IntPtr.Zero becomes a null pointer
        /// and is passed through unchecked.
        /// </summary>
        public unsafe Boolean ApplyScreenProfileToBGRA32Or64Bits(IntPtr pExif, String pScreenProfile, void *pObject, void *pHDC, void *pScan0, int pStride, int pPixelLineWidth, int pLineCount, Boolean pIs64Bits)
        {
            IntPtr procaddress;
	        void *lProfileName;
            ApplyScreenProfileToBGRA32Or64Bits fonction;
            // Both early returns happen before the profile-name buffer is allocated, so they have
            // nothing to free.
            if (_dll == IntPtr.Zero)
		        return false;
	        procaddress = GetProcAddress(_dll, "ApplyScreenProfileToBGRA32Or64Bits");
	        if (procaddress == IntPtr.Zero)
		        return false;
	        fonction = (ApplyScreenProfileToBGRA32Or64Bits)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ApplyScreenProfileToBGRA32Or64Bits));
	        // The profile name is marshalled as a UTF-16 string, while file names for
	        // LoadExifFromFile, LoadLANDEZAImageRGB, SaveLANDEZAImageRGB and AddSoftwareTag are
	        // marshalled as ANSI; each export expects its own encoding, so switching the call
	        // would hand the library text it reads the wrong way.
	        lProfileName = Marshal.StringToHGlobalUni(pScreenProfile).ToPointer();
	        // The UTF-16 buffer is freed right after the call returns, so the native side must not
	        // keep that pointer beyond the call.
	        Boolean lApplied = false;
	        lApplied = fonction(pExif.ToPointer(), lProfileName, pObject, pHDC, pScan0, pStride, pPixelLineWidth, pLineCount, pIs64Bits);
            Marshal.FreeHGlobal(new IntPtr(lProfileName));
	        return lApplied;
	    }

        /// <summary>
        /// Wraps the native pointer in an IntPtr. IntPtr.Zero comes back when the module or export
        /// is missing, and whatever handle comes back is meant to go to FreeExif with the same
        /// pObject.
        /// </summary>
        public unsafe IntPtr LoadExifFromFile(void *pObject, String pImageFileName)
        {
            IntPtr procaddress;
	        void *lImageFileName;
            LoadExifFromFile fonction;
            if (_dll == IntPtr.Zero)
		        return IntPtr.Zero;
	        procaddress = GetProcAddress(_dll, "LoadExifFromFile");
	        if (procaddress == IntPtr.Zero)
		        return IntPtr.Zero;
	        fonction = (LoadExifFromFile)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(LoadExifFromFile));
            // Characters with no equivalent in the ANSI code page do not survive this conversion,
            // so such file names reach the library altered.
            lImageFileName = Marshal.StringToHGlobalAnsi(pImageFileName).ToPointer();

            // The ANSI buffer is released on the next line, once the native call has returned.
            void *res = fonction(pObject, lImageFileName);
            Marshal.FreeHGlobal(new IntPtr(lImageFileName));
	        return new IntPtr(res);
	    }

        /// <summary>
        /// pExif is not checked; IntPtr.Zero reaches the export as a null pointer.
        /// </summary>
        public unsafe void FreeExif(void *pObject, IntPtr pExif)
        {
            IntPtr procaddress;
            FreeExif fonction;
            if (_dll == IntPtr.Zero)
		        return;
	        procaddress = GetProcAddress(_dll, "FreeExif");
	        if (procaddress == IntPtr.Zero)
		        return;
	        fonction = (FreeExif)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(FreeExif));
	        fonction(pObject, pExif.ToPointer());
	    }

        /// <summary>
        /// The wrapper name differs from the export it looks up, so renaming the export means
        /// changing the string below. A null or empty name returns false before the module is
        /// touched.
        /// </summary>
        public unsafe bool AcceptImage(void *pObject, String pImageFileName)
        {
            try
            {
                IntPtr procaddress;
                void *lImageFileName;
                AcceptImage fonction;
                if (String.IsNullOrEmpty(pImageFileName) == true)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "AcceptImageFormat");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (AcceptImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(AcceptImage));
                // Here, unlike the ANSI file-name calls, the name goes out as UTF-16.
                lImageFileName = Marshal.StringToHGlobalUni(pImageFileName).ToPointer();
                Boolean res = fonction(pObject, lImageFileName);
                Marshal.FreeHGlobal(new IntPtr(lImageFileName));
                return res;
            }
            catch
            {
                // Any exception, including one thrown by marshalling, is reported as "not
                // accepted".
                return false;
            }
        }

        /// <summary>
        /// pExif is a raw pointer and is forwarded unchecked. A null or empty file name returns
        /// false before any lookup.
        /// </summary>
        public unsafe bool SaveBGRA64BitsToTIFF16Bits(void *pObject, void *pBitmapData, int pStride, int pPixelWidth, int pLineCount, void *pExif, String pImageFileName)
        {
            try
            {
                IntPtr procaddress;
                void *lImageFileName;
                SaveBGRA64BitsToTIFF16Bits fonction;
                if (String.IsNullOrEmpty(pImageFileName) == true)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "SaveBGRA64BitsToTIFF16Bits");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (SaveBGRA64BitsToTIFF16Bits)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(SaveBGRA64BitsToTIFF16Bits));
                // The file name goes out as UTF-16, the same as in AcceptImage.
                lImageFileName = Marshal.StringToHGlobalUni(pImageFileName).ToPointer();
                Boolean res = fonction(pObject, pBitmapData, pStride, pPixelWidth, pLineCount, pExif, lImageFileName);
                Marshal.FreeHGlobal(new IntPtr(lImageFileName));
                return res;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The returned image must later be passed to DestroyLANDEZAImage; null means the library,
        /// the export or the native call failed.
        /// </summary>
        public unsafe void *
        CreateLANDEZAImageRGB(void *pObject, int pImageWidth, int pImageHeight, bool pIs16Bits)
        {
            // Width, height and the 16-bit flag go straight to the export, and no size check is
            // made here.
            try
            {
                IntPtr procaddress;
                CreateLANDEZAImageRGB fonction;
                void *res;
                if (_dll == IntPtr.Zero)
                    return null;
                procaddress = GetProcAddress(_dll, "CreateLANDEZAImageRGB");
                if (procaddress == IntPtr.Zero)
                    return null;
                fonction = (CreateLANDEZAImageRGB)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(CreateLANDEZAImageRGB));
                res = fonction(pObject, pImageWidth, pImageHeight, pIs16Bits);
                return res;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Unlike the other image methods, this one forwards pLANDEZAImage without a null check, so
        /// a null image reaches the native side.
        /// </summary>
        public unsafe bool 
        DestroyLANDEZAImage(void *pObject, void *pLANDEZAImage)
        {
            try
            {
                IntPtr procaddress;
                DestroyLANDEZAImage fonction;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "DestroyLANDEZAImage");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (DestroyLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(DestroyLANDEZAImage));
                return fonction(pObject, pLANDEZAImage);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// A null or empty name returns null before the module is checked. The name itself is
        /// marshalled as ANSI.
        /// </summary>
        public unsafe void *
        LoadLANDEZAImageRGB(void *pObject, String pFileName)
        {
            try
            {
                IntPtr procaddress;
                void *lFileName;
                LoadLANDEZAImageRGB fonction;
                void *res;
                if (String.IsNullOrEmpty(pFileName) == true)
                    return null;
                if (_dll == IntPtr.Zero)
                    return null;
                procaddress = GetProcAddress(_dll, "LoadLANDEZAImageRGB");
                if (procaddress == IntPtr.Zero)
                    return null;
                fonction = (LoadLANDEZAImageRGB)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(LoadLANDEZAImageRGB));
                lFileName = Marshal.StringToHGlobalAnsi(pFileName).ToPointer();
                res = fonction(pObject, lFileName);
                Marshal.FreeHGlobal(new IntPtr(lFileName));
                return res;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The checks run in order (file name, then image, then module) and each one returns false
        /// without allocating anything.
        /// </summary>
        public unsafe bool
        SaveLANDEZAImageRGB(void *pObject, void *pLANDEZAImage, String pFileName, int pJPEGCompressionRatio, bool pTIFFIsCompressed, bool pTIFFForce8Bits)
        {
            try
            {
                IntPtr procaddress;
                void *lFileName;
                SaveLANDEZAImageRGB fonction;
                if (String.IsNullOrEmpty(pFileName) == true)
                    return false;
                // A null image is rejected here before the name buffer is allocated.
                if (pLANDEZAImage == null)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "SaveLANDEZAImageRGB");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (SaveLANDEZAImageRGB)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(SaveLANDEZAImageRGB));
                lFileName = Marshal.StringToHGlobalAnsi(pFileName).ToPointer();
                Boolean lIsOk = fonction(pObject, pLANDEZAImage, lFileName, pJPEGCompressionRatio, pTIFFIsCompressed, pTIFFForce8Bits);
                Marshal.FreeHGlobal(new IntPtr(lFileName));
                return lIsOk;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// When false comes from one of the early checks, none of the out pointers are written, so
        /// callers should initialize the variables they point to.
        /// </summary>
        public unsafe bool
        GetLANDEZAImageInfo(void *pObject, void *pLANDEZAImage, Byte **pPlaneR, Byte **pPlaneG, Byte **pPlaneB, int *pImageWidth, int *pImageHeight, int *pStride, bool *pIs16Bits)
        {
            try
            {
                IntPtr procaddress;
                GetLANDEZAImageInfo fonction;
                bool res;
                if (pLANDEZAImage == null)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "GetLANDEZAImageInfo");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (GetLANDEZAImageInfo)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(GetLANDEZAImageInfo));
                res = fonction(pObject, pLANDEZAImage, pPlaneR, pPlaneG, pPlaneB, pImageWidth, pImageHeight, pStride, pIs16Bits);
                return res;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// As with GetLANDEZAImageInfo, the early false returns leave *pImageWidth and
        /// *pImageHeight untouched.
        /// </summary>
        public unsafe bool        
        GetLANDEZAImageSize(void *pObject, void *pLANDEZAImage, int *pImageWidth, int *pImageHeight)
        {
            try
            {
                IntPtr procaddress;
                GetLANDEZAImageSize fonction;
                bool res;
                if (pLANDEZAImage == null)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "GetLANDEZAImageSize");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (GetLANDEZAImageSize)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(GetLANDEZAImageSize));
                res = fonction(pObject, pLANDEZAImage, pImageWidth, pImageHeight);
                return res;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The image is modified through its pointer, and only a bool comes back.
        /// </summary>
        public unsafe bool ApplyWatermarkToLANDEZAImage(void *pObject, void *pLANDEZAImage)
        {
            try
            {
                IntPtr procaddress;
                ApplyWatermarkToLANDEZAImage fonction;
                bool res;
                if (pLANDEZAImage == null)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "ApplyWatermarkToLANDEZAImage");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (ApplyWatermarkToLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ApplyWatermarkToLANDEZAImage));
                res = fonction(pObject, pLANDEZAImage);
                return res;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The output image is passed in rather than returned, so the caller must supply an
        /// existing image for it. Null for either image returns false.
        /// </summary>
        public unsafe bool ScaleLANDEZAImage(void *pObject, void *pInputLANDEZAImage, void *pOutputLANDEZAImage)
        {
            try
            {
                IntPtr procaddress;
                ScaleLANDEZAImage fonction;
                bool res;
                if (pInputLANDEZAImage == null)
                    return false;
                if (pOutputLANDEZAImage == null)
                    return false;
                if (_dll == IntPtr.Zero)
                    return false;
                procaddress = GetProcAddress(_dll, "ScaleLANDEZAImage");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (ScaleLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ScaleLANDEZAImage));
                res = fonction(pObject, pInputLANDEZAImage, pOutputLANDEZAImage);
                return res;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the pointer the export produces, or null for a null image, a missing module or
        /// export, or any exception.
        /// </summary>
        public unsafe void *ConvertLANDEZAImageTo8BitsBGRAInterlaced(void *pObject, void *pLANDEZAImage)
        {
            try
            {
                IntPtr procaddress;
                ConvertLANDEZAImageTo8BitsBGRAInterlaced fonction;
                if (pLANDEZAImage == null)
                    return null;
                if (_dll == IntPtr.Zero)
                    return null;
                procaddress = GetProcAddress(_dll, "ConvertLANDEZAImageTo8BitsBGRAInterlaced");
                if (procaddress == IntPtr.Zero)
                    return null;
                fonction = (ConvertLANDEZAImageTo8BitsBGRAInterlaced)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ConvertLANDEZAImageTo8BitsBGRAInterlaced));
                return fonction(pObject, pLANDEZAImage);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The clone is a separate image and needs its own DestroyLANDEZAImage call.
        /// </summary>
        public unsafe void *CloneLANDEZAImage(void *pObject, void *pLANDEZAImage)
        {
            try
            {
                IntPtr procaddress;
                CloneLANDEZAImage fonction;
                if (pLANDEZAImage == null)
                    return null;
                if (_dll == IntPtr.Zero)
                    return null;
                procaddress = GetProcAddress(_dll, "CloneLANDEZAImage");
                if (procaddress == IntPtr.Zero)
                    return null;
                fonction = (CloneLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(CloneLANDEZAImage));
                return fonction(pObject, pLANDEZAImage);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// pAngleCode is forwarded unchecked, and the result is whatever pointer the export
        /// returns.
        /// </summary>
        public unsafe void *RotateLANDEZAImage(void *pObject, void *pLANDEZAImage, int pAngleCode)
        {
            try
            {
                IntPtr procaddress;
                RotateLANDEZAImage fonction;
                if (pLANDEZAImage == null)
                    return null;
                if (_dll == IntPtr.Zero)
                    return null;
                procaddress = GetProcAddress(_dll, "RotateLANDEZAImage");
                if (procaddress == IntPtr.Zero)
                    return null;
                fonction = (RotateLANDEZAImage)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(RotateLANDEZAImage));
                return fonction(pObject, pLANDEZAImage, pAngleCode);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// pLANDEZAImage is not null-checked here, and an empty tag returns false. The native
        /// pointer result is reduced to a bool: non-null means success.
        /// </summary>
        public unsafe bool AddSoftwareTag(void *pObject, void *pLANDEZAImage, String pTagValue)
        {
            try
            {
                IntPtr procaddress;
                void *lTagValue;
                AddSoftwareTag fonction;

                if (String.IsNullOrEmpty(pTagValue) == true)
                    return false;

                if (_dll == IntPtr.Zero)
                    return false;

                procaddress = GetProcAddress(_dll, "AddSoftwareTag");
                if (procaddress == IntPtr.Zero)
                    return false;
                fonction = (AddSoftwareTag)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(AddSoftwareTag));
                // The tag travels as an ANSI string and is freed as soon as the export returns.
                lTagValue = Marshal.StringToHGlobalAnsi(pTagValue).ToPointer();
                void* ptr = fonction(pObject, pLANDEZAImage, lTagValue);
                Marshal.FreeHGlobal(new IntPtr(lTagValue));
                return ptr != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The lookup uses the export name in the string, not the wrapper's name. A missing module
        /// or export makes the call do nothing.
        /// </summary>
        public void ActivateSoftware()
        {
            IntPtr procaddress;
            ActivateSoftwareDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "Activate");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (ActivateSoftwareDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(ActivateSoftwareDelegate));
                    fonction();
                }
            }
        }
        /// <summary>
        /// The export name differs from the wrapper's, the same as in ActivateSoftware.
        /// </summary>
        public void DeActivateSoftware()
        {
            IntPtr procaddress;
            DeActivateSoftwareDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "Deactivate");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (DeActivateSoftwareDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(DeActivateSoftwareDelegate));
                    fonction();
                }
            }
        }
        /// <summary>
        /// NOT_AVAILABLE is returned when the module or export is missing. Otherwise the native
        /// integer is cast unchecked, so a value with no named member comes back as an unnamed
        /// AuthorizationState.
        /// </summary>
        public AuthorizationState GetProtectionStatus()
        {
            AuthorizationState status = AuthorizationState.NOT_AVAILABLE;
            IntPtr procaddress;
            GetProtectionStatusDelegate fonction;
            if (_dll != IntPtr.Zero)
            {
                procaddress = GetProcAddress(_dll, "GetFilmPackProtectionStatus");
                if (procaddress != IntPtr.Zero)
                {
                    fonction = (GetProtectionStatusDelegate)Marshal.GetDelegateForFunctionPointer(procaddress, typeof(GetProtectionStatusDelegate));
                    status = (AuthorizationState)fonction();
                }
            }
            return status;
        }
        #endregion
    }

    /// <summary>
    /// The four values run contiguously from 0 to 3.
    /// </summary>
    public enum FilmFormat
    {
        LittleFormat = 0,
        MediumFormat = 1,
        LargeFormat = 2,
        CustomFormat = 3
    };

    /// <summary>
    /// Value 2 has no name, so a cast from 2 produces an unnamed SpecialMode.
    /// </summary>
    public enum SpecialMode
    {
        BWS_None = 0,
        BWS_BlackAndWhite = 1,
        BWS_ToningSepia = 3,
        BWS_ToningIron = 4,
        BWS_ToningGold = 5,
        BWS_ToningSelenium = 6,
        BWS_ToningSepiaTerra = 7,
        BWS_ToningSepiaGold = 8
    };

    /// <summary>
    /// The film entries fall into four groups. Each group has a First marker that is also the value
    /// of its first entry, and a Last marker one past the final named entry, so a value belongs to
    /// a group when First &lt;= value &lt; Last.
    /// </summary>
    public enum FilmType
    {
        RenderingNoGrain  = -1,
        RenderingOriginal = 0,
        RenderingOriginalLast =1,
        RendergingCurrentProfile = 2,

        /// <summary>
        /// This group runs from 1000 to 1012, and its Last marker is 1013. Because the first entry
        /// aliases 1000, ToString on 1000 may give either name.
        /// </summary>
        RenderingColorPositiveFilmFirst = 1000,
        RenderingAstia = RenderingColorPositiveFilmFirst,
        RenderingProvia = RenderingColorPositiveFilmFirst + 1,
        RenderingVelvia = RenderingColorPositiveFilmFirst + 2,
        RenderingEkta100VS = RenderingColorPositiveFilmFirst + 3,
        RenderingKod64 = RenderingColorPositiveFilmFirst + 4,
        RenderingFujiAstia100 = RenderingColorPositiveFilmFirst + 5,
        RenderingFujiProvia100 = RenderingColorPositiveFilmFirst + 6,
        RenderingFujiVelvia50 = RenderingColorPositiveFilmFirst + 7,
        RenderingKodakEkta100VS = RenderingColorPositiveFilmFirst + 8,
        RenderingKodakEkta64T = RenderingColorPositiveFilmFirst + 9,
        RenderingKodakKodachrome25 = RenderingColorPositiveFilmFirst + 10,
        RenderingKodakKodachrome64 = RenderingColorPositiveFilmFirst + 11,
        RenderingKodakKodachrome200 = RenderingColorPositiveFilmFirst + 12,
        RenderingColorPositiveFilmLast = RenderingColorPositiveFilmFirst + 13,

        /// <summary>
        /// This group runs from 1250 to 1254, with Last at 1255.
        /// </summary>
        RenderingColorNegativeFilmTypeFirst = 1250,
        RenderingFujiSuperiaHG1600 = RenderingColorNegativeFilmTypeFirst,
        RenderingFujiSuperiaReala100 = RenderingColorNegativeFilmTypeFirst + 1,
        RenderingFujiSuperiaXtra800 = RenderingColorNegativeFilmTypeFirst + 2,
        RenderingKodakPortra160NC = RenderingColorNegativeFilmTypeFirst + 3,
        RenderingKodakPortra160VC = RenderingColorNegativeFilmTypeFirst + 4,
        RenderingColorNegativeFilmTypeLast = RenderingColorNegativeFilmTypeFirst + 5,

        /// <summary>
        /// This group has two entries, 1500 and 1501, with Last at 1502.
        /// </summary>
        RenderingCrossProcessedFilmTypeFirst = 1500,
        RenderingKodakElite100C41 = RenderingCrossProcessedFilmTypeFirst,
        RenderingFujiSuperia200E6 = RenderingCrossProcessedFilmTypeFirst + 1,
        RenderingCrossProcessedFilmTypeLast = RenderingCrossProcessedFilmTypeFirst + 2,

        /// <summary>
        /// This group runs from 1750 to 1758, with Last at 1759.
        /// </summary>
        RenderingBlackAndWhiteFilmTypeFirst = 1750,
        RenderingFujiNeopanAcros100 = RenderingBlackAndWhiteFilmTypeFirst,
        RenderingIllfordDelta400 = RenderingBlackAndWhiteFilmTypeFirst + 1,
        RenderingIllfordHP5Plus400 = RenderingBlackAndWhiteFilmTypeFirst + 2,
        RenderingIllfordPanFPlus50 = RenderingBlackAndWhiteFilmTypeFirst + 3,
        RenderingIllfordXP2 = RenderingBlackAndWhiteFilmTypeFirst + 4,
        RenderingKodakBW400CN = RenderingBlackAndWhiteFilmTypeFirst + 5,
        RenderingKodakTriX400 = RenderingBlackAndWhiteFilmTypeFirst + 6,
        RenderingKodakTMax3200 = RenderingBlackAndWhiteFilmTypeFirst + 7,
        RenderingIllfordHPS800 = RenderingBlackAndWhiteFilmTypeFirst + 8,
        RenderingBlackAndWhiteFilmTypeLast = RenderingBlackAndWhiteFilmTypeFirst + 9
    };

    /// <summary>
    /// The default value 0 is ModeContrastOriginal, so an uninitialized field means the original
    /// contrast.
    /// </summary>
    public enum ContrastMode
    {
        ModeContrastOriginal = 0,
        ModeContrastHigh = 1,
        ModeContrastMedHigh = 2,
        ModeContrastMedLow = 3,
        ModeContrastLow = 4
    }

    /// <summary>
    /// Like ContrastMode, this uses 0 for the original setting, with the same 1 to 4 ordering from
    /// High to Low.
    /// </summary>
    public enum SaturationMode
    {
        ModeSaturationOriginal = 0,
        ModeSaturationHigh = 1,
        ModeSaturationMedHigh = 2,
        ModeSaturationMedLow = 3,
        ModeSaturationLow = 4
    };

    public enum ColorRenditionType
    {
        Original = 0,
        ColorPositiveFilm = 1,
        ColorNegativeFilm = 2,
        BlackAndWhiteFilm = 3,
        CrossProcessed = 4
    }

    /// <summary>
    /// Undefined is -1, not 0, so default(LANDEZAPixelFormat) and an uninitialized field both read
    /// as RGB rather than Undefined.
    /// </summary>
    public enum LANDEZAPixelFormat
    {
        LANDEZAPixelFormat_Undefined = -1,
        LANDEZAPixelFormat_RGB = 0,
        LANDEZAPixelFormat_BGR = 1,
        LANDEZAPixelFormat_Grey = 2,
        LANDEZAPixelFormat_ARGB = 3,
        LANDEZAPixelFormat_BGRA = 4,
        LANDEZAPixelFormat_RGBG = 5
    };

    /// <summary>
    /// The struct is unsafe because Scan0 is a raw pointer. Copying an ImageParameters copies only
    /// the address, not the pixels, so every copy refers to the same buffer.
    /// </summary>
    public unsafe struct ImageParameters
    {
        public Int32 Width;

        public Int32 Height;

        public Int32 Stride;

        public LANDEZAPixelFormat Format;

        public void* Scan0;
    }
}
