/*
 * Declares the COM contracts through which managed code works with optical discs: it builds a tree
 * of files and folders, erases discs, refreshes drive and disc state, grabs tracks or whole discs
 * into files, and burns images. Every member has no managed body, and the runtime forwards each
 * call to the COM object behind the wrapper it creates for the interface's Guid. Dual interfaces
 * are called through their vtables. Event interfaces are dispatch-only, so the server reaches them
 * by DispId. Each ComVisible(false) delegate copies one event method's parameters for managed
 * subscribers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace MisaFen.StarBurnX
{

    /// <summary>
    /// The node interface for files and folders, extending IDataFile. For a dual interface the
    /// runtime binds calls to vtable slots in declaration order. Reordering, inserting or removing
    /// members here therefore changes which server method a call reaches, even when names and
    /// DispIds still match.
    /// </summary>
    [ComImport, GuidAttribute("54B5D622-23E2-4002-BD90-4943F73579F0"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IDataFile2 : IDataFile
    {
        /// <summary>
        /// FHidden keeps this member out of type-library browsers. The int is passed by value and
        /// nothing comes back to the caller.
        /// </summary>
        [DispId(6), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void IntRemoveFromTree([In] int pVal);

        [DispId(7), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void IntDetach([In] int pVal);

        /// <summary>
        /// The new modifier hides the inherited Remove, so a call through an IDataFile2 reference
        /// uses this interface's own slot. DispId 52 keeps late-bound callers on the same server
        /// method.
        /// </summary>
        [DispId(52), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Remove();
    }

    /// <summary>
    /// A collection of data files that can be enumerated, cleared and shrunk by index through the
    /// methods below.
    /// </summary>
    [ComImport, Guid("C253BD9F-860E-4221-AB6C-479C78550218"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IDataFiles : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard new-enum member. The custom marshaler wraps the enumerator the
        /// server returns in an IEnumerator, so foreach over this collection walks the server's own
        /// enumeration. The marshaler is loaded by its assembly-qualified name, so that string must
        /// resolve in the running framework.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clear();

        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so the managed
        /// value's type decides the VARIANT type the server receives. The large explicit DispId
        /// must stay exactly as written to match the server's dispatch table.
        /// </summary>
        [DispId(1610809346), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }

    /// <summary>
    /// A folder node. It redeclares the three IDataFile2 members with the same DispIds (6, 7, 52)
    /// ahead of its own methods, so they keep their leading vtable slots in this interface's
    /// layout.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("0D254A72-1A94-4207-976A-1098CEFDE45E")]
    public interface IDataFolder : IDataFile2
    {
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void IntRemoveFromTree([In] int pVal);

        [DispId(7), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void IntDetach([In] int pVal);

        [DispId(52), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Remove();

        /// <summary>
        /// The directory name travels as a BSTR. The result is typed as the DataFolder class but
        /// marshaled as an interface pointer, so the caller gets a wrapper around the server's
        /// folder object.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataFolder AddDirectory([In, MarshalAs(UnmanagedType.BStr)] string DirName);

        /// <summary>
        /// Unlike the folder-adding methods, this returns the IDataFile interface rather than a
        /// class type.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataFile AddFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataFolder CreateFolder([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Looks up an existing node by a path string and returns it as IDataFile. A folder found
        /// this way must be cast to reach IDataFolder members.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataFile GetFileObject([In, MarshalAs(UnmanagedType.BStr)] string objectPath);

        /// <summary>
        /// The Ex variants take a second BSTR, named for the name on the media, besides the source
        /// name. Both strings are positional and of the same type, so swapping them still compiles.
        /// </summary>
        [DispId(36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataFolder AddDirectoryEx([In, MarshalAs(UnmanagedType.BStr)] string DirName, [In, MarshalAs(UnmanagedType.BStr)] string DirNameOnMedia);

        [DispId(37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataFile AddFileEx([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string FileNameOnMedia);
    }

    /// <summary>
    /// Controls erasing. Erase takes one flag by value, and Cancel is a separate call on the same
    /// object.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport, Guid("E9C4C3A7-40C6-4B57-859E-C948D9B415D1")]
    public interface IDiscEraser
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Erase([In] bool FullErase);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Cancel();

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EraseLastSession();

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void UncloseLastSession();
    }

    /// <summary>
    /// An event source that is dispatch-only. The server calls it through IDispatch by DispId, so
    /// the DispIds, not declaration order, tie each method to its event. PreserveSig stops the
    /// runtime from turning a returned HRESULT into an exception.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("A7EB7E32-E601-418C-9F60-AD189D2EF3B8"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDiscEraserEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnProgress([In] int Percent, [In] int TimeRemaining);
    }

    /// <summary>
    /// Mirrors OnProgress's two int parameters in the same order.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDiscEraserEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    /// <summary>
    /// Its single member asks the server to re-read disc state. Values read earlier may be out of
    /// date until it is called.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("D80B3FEB-A2A1-484F-85C6-24526CFBC70C"), ComImport]
    public interface IDiscInfo
    {
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Refresh();
    }

    /// <summary>
    /// Tray and load control plus Refresh. Each is a parameterless call whose failure comes back as
    /// an exception raised from the server's HRESULT.
    /// </summary>
    [Guid("64EE89E4-01AD-4865-8B40-E80CDDF2783B"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IDrive
    {
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Load();

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Eject();

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void LockTray();

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void UnlockTray();

        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Refresh();
    }

    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport, Guid("589B6CDF-B038-47F3-8048-F2450C81FED1")]
    public interface IDriveInfo
    {
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Refresh();
    }

    /// <summary>
    /// Uses the same new-enum pattern as IDataFiles, so foreach works over it. It declares no other
    /// member.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("5F5FD443-D80D-4C00-9286-09B73BB21759")]
    public interface IDriveSpeeds : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Uses the same new-enum pattern, so a foreach over this interface walks the server's
    /// enumeration.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("A0F685B5-A8E1-4506-A8BD-DCB6B1D87696")]
    public interface IDrives : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Dispatch-only events for the DVD-video burner. The IDs here run 1 to 7 with OnVerify last,
    /// while IImageBurnerEvents gives OnVerify 4. DispIds belong to each interface and must not be
    /// copied from one to another by method name.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("2E989044-BABD-46C8-8DE4-32F74C503357"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
    public interface IDvdVideoBurnerEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnProgress([In] int Percent, [In] int TimeRemaining);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnBuffer([In] int Percent);

        /// <summary>
        /// [In, Out] ref means the value a handler leaves in the flag is marshaled back to the
        /// server when the call returns.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnTestWriteDisabled([In, Out] ref bool CancelBurning);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnPadding([In] int Percent, [In] int TimeRemaining);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnCloseSessionBegin();

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnCloseSessionEnd();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
        void OnVerify([In] int Percent, [In] int TimeRemaining);
    }

    /// <summary>
    /// Each delegate below copies the parameter list of the same-named event method above.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnBufferEventHandler([In] int Percent);

    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnCloseSessionBeginEventHandler();

    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnCloseSessionEndEventHandler();

    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnPaddingEventHandler([In] int Percent, [In] int TimeRemaining);

    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    /// <summary>
    /// Keeps the by-reference flag, so a subscriber's assignment reaches the event sink and,
    /// through it, the server.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnTestWriteDisabledEventHandler([In, Out] ref bool CancelBurning);

    [ComVisible(false)]
    public delegate void IDvdVideoBurnerEvents_OnVerifyEventHandler([In] int Percent, [In] int TimeRemaining);

    /// <summary>
    /// Copies disc content into files. The track methods take a track number and a BSTR file name,
    /// and GrabDisc and GrabDVDVideoDisc take only the file name.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("BB79517E-28C4-4224-914D-3C62760EF839"), ComImport]
    public interface IGrabber
    {
        /// <summary>
        /// The track number and the file name are both positional. Only the DispId separates this
        /// call from GrabTrackAsAudio, which has the same signature.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GrabTrackAsData([In] int nTrackNumber, [In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GrabTrackAsAudio([In] int nTrackNumber, [In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GrabDisc([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Cancel();

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GrabDVDVideoDisc([In, MarshalAs(UnmanagedType.BStr)] string FileName);
    }

    /// <summary>
    /// Progress, compression and read-error events for the grabber, dispatched by DispId like the
    /// other event interfaces.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("C4C2FF99-86BD-4343-9582-4C36EF34B186"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGrabberEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnProgress([In] int Percent, [In] int TimeRemaining);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnFileCompressingProgress([In] int Percent);

        /// <summary>
        /// Reports a block range as two ints, a start and a count, in that order. The matching
        /// delegate keeps that order.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnBadBlockHit([In] int StartLBA, [In] int CountLBA);
    }

    [ComVisible(false)]
    public delegate void IGrabberEvents_OnBadBlockHitEventHandler([In] int StartLBA, [In] int CountLBA);

    [ComVisible(false)]
    public delegate void IGrabberEvents_OnFileCompressingProgressEventHandler([In] int Percent);

    [ComVisible(false)]
    public delegate void IGrabberEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    /// <summary>
    /// Burns an image and can cancel or verify the burn. BurnEx adds two more flags to Burn's
    /// single TestBurn flag.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport, Guid("87027BAD-8E8F-4409-914F-DBE0BEAB1DAD")]
    public interface IImageBurner
    {
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Burn([In] bool TestBurn);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Cancel();

        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Verify();

        /// <summary>
        /// All three flags are bools passed by position, so a call with the arguments out of order
        /// still compiles and sends the wrong flags to the server.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void BurnEx([In] bool TestBurn, [In] bool IsMDSImage, [In] bool IsXA);
    }

    /// <summary>
    /// Dispatch-only events for the image burner. Compared with IDvdVideoBurnerEvents it adds
    /// OnBufferUnderrun and gives OnVerify, OnPadding and the close-session events different
    /// DispIds.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("A17148AF-9A6A-43D9-BFDE-BDB646D52AD7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
    public interface IImageBurnerEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnProgress([In] int Percent, [In] int TimeRemaining);

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnBuffer([In] int Percent);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnTestWriteDisabled([In, Out] ref bool CancelBurning);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnVerify([In] int Percent, [In] int TimeRemaining);

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnPadding([In] int Percent, [In] int TimeRemaining);

        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnCloseSessionBegin();

        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnCloseSessionEnd();

        /// <summary>
        /// Carries no arguments. A handler learns only that the event occurred.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        void OnBufferUnderrun();
    }

    /// <summary>
    /// Takes the single Percent argument of OnBuffer.
    /// </summary>
    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnBufferEventHandler([In] int Percent);

    /// <summary>
    /// Parameterless, like OnBufferUnderrun.
    /// </summary>
    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnBufferUnderrunEventHandler();

    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnCloseSessionBeginEventHandler();

    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnCloseSessionEndEventHandler();

    /// <summary>
    /// Copies OnPadding's two int parameters in the same order.
    /// </summary>
    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnPaddingEventHandler([In] int Percent, [In] int TimeRemaining);

}
