/*
 * Declares managed bindings for a COM instrument manager: four enums exported with fixed GUIDs,
 * and a COM-imported class whose methods, property accessors and events have no managed bodies, so
 * each call is forwarded by the runtime to the COM object. Creating the class with new activates
 * the COM class named by its GUID. Callers then read and write data by location strings, run
 * samples by passing structs by reference, and manage a device collection. Events come from the
 * ITallalorPicNotifySink source interface, and subscribing to one connects a handler to the
 * object's outgoing calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using HpChemIfc;
using AUTOIFACETYPELIBLib;
using INSTIFACETYPELIBLib;
using SIGNALBUFFERSERVICELib;

namespace LanneVik {
    /// <summary>
    /// INVALID_EXECTYPE is the only negative member, so a less-than-zero test separates it from the
    /// two real kinds, which start at zero.
    /// </summary>
    [Guid("F56F0095-5B7C-11D5-9937-0060B0C344A9")]
    public enum EnumDAExecutionType {
        INVALID_EXECTYPE = -1,
        WIFF_TYPE = 0,
        ARCHER_TYPE = 1,
    }

    /// <summary>
    /// Values run without gaps from 0 to 25, then jump to 35–38 and 45–46. An int in 26–34 or 39–44
    /// cast to this enum has no name, and Enum.IsDefined returns false for it.
    /// </summary>
    [Guid("F56F0071-5B7C-11D5-9937-0060B0C344A9")]
    public enum EnumFieldType {
        SAMPLEID = 0,
        SAMPLENAME = 1,
        RACKCODE = 2,
        RACKPOSITION = 3,
        PLATECODE = 4,
        PLATEPOSITION = 5,
        SAMPLEPOSITION = 6,
        ACQUISITIONMETHOD = 7,
        DATAANALYSISMETHOD = 8,
        DATAFILENAME = 9,
        SAMPLETYPE = 10,
        METHODEXECUTIONTYPE = 11,
        BALANCEOVERRIDE = 12,
        INJECTIONVOLUME = 13,
        EQUILIBRATIONTIME = 14,
        DILUTIONFACTOR = 15,
        WEIGHTPERVOLUME = 16,
        DESCRIPTION = 17,
        BARCODE = 18,
        RESERVED1 = 19,
        RESERVED2 = 20,
        RESERVED3 = 21,
        RESERVED4 = 22,
        RESERVED5 = 23,
        RESERVED6 = 24,
        CALIBRATIONLEVELNAME = 25,
        COMPOUNDPARAM = 35,
        OPTIMPARAM = 36,
        MASSPARAM = 37,
        PROTEINPARAM = 38,
        USERPARAM = 45,
        CUSTOMPARAM = 46,
    }

    /// <summary>
    /// The four members are contiguous from 0 to 3.
    /// </summary>
    [Guid("F56F0080-5B7C-11D5-9937-0060B0C344A9")]
    public enum EnumRunType {
        STANDARD_RUN = 0,
        MANUAL_RUN = 1,
        EXTERNAL_RUN = 2,
        LCONLY_RUN = 3,
    }

    /// <summary>
    /// Each value equals the matching OLE VARTYPE code (VT_I2 = 2 through VT_UI4 = 19), so a member
    /// lines up directly with the type tag a VARIANT carries.
    /// </summary>
    [Guid("F56F0072-5B7C-11D5-9937-0060B0C344A9")]
    public enum EnumVarDataType {
        WLVT_I2 = 2,
        WLVT_I4 = 3,
        WLVT_R4 = 4,
        WLVT_R8 = 5,
        WLVT_DATE = 7,
        WLVT_BSTR = 8,
        WLVT_BOOL = 11,
        WLVT_UI2 = 18,
        WLVT_UI4 = 19,
    }

    /// <summary>
    /// ComImport with a Guid tells the runtime that new creates the COM class rather than a managed
    /// object. ClassInterface None means no class interface is generated, so COM clients see only
    /// the listed interfaces. ComSourceInterfaces names the outgoing interface that backs the
    /// events at the end of the class.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("61F3DBAA-56D8-11D5-B52E-0060B03D46AD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces(typeof(ITallalorPicNotifySink))]
    public class ChemInstrumentManagerClass : IChemDataAccess, ChemInstrumentManager, ITallalorPicNotifySink_Event, IChemResource, IChemInstrumentManager, IChemInstrumentComponent, IChemDevices {
        /// <summary>
        /// DispId values give the dispatch IDs used when these members are called late-bound. The
        /// return value arrives as a VARIANT and is unboxed to object, so callers must test or cast
        /// its runtime type.
        /// </summary>
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Get([In, MarshalAs(UnmanagedType.BStr)] string location, [In, MarshalAs(UnmanagedType.BStr)] string format, [In] int wait);
        /// <summary>
        /// pValue is passed by ref even though it is marked In, so the caller must supply an
        /// assignable variable. It is marshaled as a VARIANT, so any boxed value convertible to one
        /// is accepted.
        /// </summary>
        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Set([In] int cookie, [In, MarshalAs(UnmanagedType.BStr)] string location, [In, MarshalAs(UnmanagedType.BStr)] string format, [In] int wait, [In, MarshalAs(UnmanagedType.Struct)] ref object pValue);
        /// <summary>
        /// bAfter is declared as int, not bool, so callers pass an integer. This overload is told
        /// apart from the device Add below only by its parameter list.
        /// </summary>
        [DispId(1610743810)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In] int cookie, [In, MarshalAs(UnmanagedType.BStr)] string location, [In, MarshalAs(UnmanagedType.BStr)] string type, [In] int bAfter);
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete([In] int cookie, [In, MarshalAs(UnmanagedType.BStr)] string location);
        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemLocKeywords LocKeywords([In, MarshalAs(UnmanagedType.BStr)] string location);
        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemFormatDesc Formats([In, MarshalAs(UnmanagedType.BStr)] string location);
        [DispId(1610743814)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemSubStructureTypes SubStructureTypes([In, MarshalAs(UnmanagedType.BStr)] string location);
        /// <summary>
        /// The result comes back through the out BSTR parameter, not a return value. The caller
        /// must declare a string variable to receive it.
        /// </summary>
        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureType([In, MarshalAs(UnmanagedType.BStr)] string location, [In] int wait, [MarshalAs(UnmanagedType.BStr)] out string pType);
        [DispId(1610743816)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureDescription([In, MarshalAs(UnmanagedType.BStr)] string type, [MarshalAs(UnmanagedType.BStr)] out string pDescription);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemResource GetParent();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetChildCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemResource GetChild([In] int id);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("AUTOIFACETYPELIBLib.ResourceComponent")]
        public virtual extern ResourceComponent GetResourceInfo();
        /// <summary>
        /// The lock comes back as a bare IUnknown typed as object. The caller has to cast it, or
        /// query it, to reach a specific interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object LockResource([In] int timeout);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsResourceLocked();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsResourceLockable();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.BStr)] string InstrumentName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadMethod([In, MarshalAs(UnmanagedType.BStr)] string MethodPath);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveMethod([In, MarshalAs(UnmanagedType.BStr)] string MethodPath);
        /// <summary>
        /// All three structs are passed by ref but marked In, so they are marshaled toward the COM
        /// side only. RunSingleSample further down takes the same first two structs and differs
        /// only in using SWkl_DataAnalysisExecutionInfo2 for the third.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunSingleSampleC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_InteractiveSampleExecutionInfo pExecParams, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Abort();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IChemSignalBuffer GetSignalBufferService();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Array GetListOfConfiguredDevices();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShutDown();
        /// <summary>
        /// Same shape as RunWorklistSample below except for the data-analysis struct type,
        /// SWkl_DataAnalysisExecutionInfoC2 here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistSampleC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        /// <summary>
        /// Adds an SWkl_NextSampleInfo between the execution info and the data-analysis info.
        /// Otherwise it matches RunWorklistSampleC.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistSampleExC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_NextSampleInfo pNextSampleInfo, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        /// <summary>
        /// Returns the struct by value. To change method info, edit the copy and pass it back
        /// through SetMethodInfo, which takes it by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern S_MethodInfo GetMethodInfo();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMethodInfo([In] ref S_MethodInfo pMethodInfo);
        /// <summary>
        /// The C pair of the method-info accessors uses S_MethodInfoC instead of S_MethodInfo. The
        /// two struct types are not interchangeable between the pairs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern S_MethodInfoC GetMethodInfoC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMethodInfoC([In] ref S_MethodInfoC pMethodInfo);
        /// <summary>
        /// The argument is marshaled as a raw IUnknown, so any COM-visible object reference can be
        /// passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPicEngDetails([MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDevicesWithNoMethodSetPoint([In, MarshalAs(UnmanagedType.BStr)] string bstrMethodPath);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunSingleSample([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_InteractiveSampleExecutionInfo pExecParams, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistSample([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistSampleEx([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_NextSampleInfo pNextSampleInfo, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Array GetOrderedDevicesList();
        /// <summary>
        /// Optional with a default of 0, so callers may omit the argument. The boxed 0 is then
        /// marshaled as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LockController([In, Optional, DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct)] object vtReserved);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnlockController([In, Optional, DefaultParameterValue(0), MarshalAs(UnmanagedType.Struct)] object vtReserved);
        /// <summary>
        /// Returns a uint, the same type that DisableLockedMode takes as its cookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern uint EnableLockedMode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisableLockedMode([In] uint dwCookie);
        /// <summary>
        /// All four params are In/Out VARIANTs passed by ref. After the call, each caller variable
        /// holds whatever the COM side wrote back, possibly with a different runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int DoOperation([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] ACQ_OpCodes opcode, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param1, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param2, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param3, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object param4);
        /// <summary>
        /// An explicit implementation, separate from the public Abort above. A call through an
        /// IChemInstrumentComponent reference reaches this slot, while a call on the class or
        /// another interface reaches the public one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IChemInstrumentComponent.Abort();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
        /// <summary>
        /// Returns one DateTime directly and two more through out parameters. All three must be
        /// read after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern DateTime GetEstimatedDuration([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] ACQ_OpCodes opcode, [Out] out DateTime pOptimistic, [Out] out DateTime pPessimistic);
        /// <summary>
        /// SpecialName marks this as the accessor behind the collection's indexer. vIndex is a
        /// VARIANT, so the marshaler accepts any boxed value.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _ComstubDLL get_Item([In, MarshalAs(UnmanagedType.Struct)] object vIndex);
        /// <summary>
        /// The accessor behind the collection's Count property.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_Count();
        /// <summary>
        /// The custom marshaler turns the COM enumerator into a managed IEnumerator, which is what
        /// lets foreach work on the device collection. The method is restricted in the type library.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        /// <summary>
        /// Takes a _ComstubDLL interface, the same type get_Item returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] _ComstubDLL pDev);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Enable([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [In] bool bEnableDevice);
        /// <summary>
        /// The argument is marshaled as a VARIANT, so as far as marshaling goes either an integer
        /// or a string can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsDeviceEnabled([In, MarshalAs(UnmanagedType.Struct)] object vIndexOrResourceName);
        /// <summary>
        /// Returns the bool directly and also fills the out VARIANT. The caller must check that
        /// object's runtime type before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsSetPointDirty([In, MarshalAs(UnmanagedType.BStr)] string resourceName, [MarshalAs(UnmanagedType.Struct)] out object pDeviceICDA);
        /// <summary>
        /// vDirtyDevices comes back as a VARIANT typed as object; its runtime type decides how to
        /// read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSetPointDirtyDevice([In, ComAliasName("INSTIFACETYPELIBLib.ENUM_SETPOINTDIRTY")] ENUM_SETPOINTDIRTY DeviceStateMode, [MarshalAs(UnmanagedType.Struct)] out object vDirtyDevices);
        /// <summary>
        /// Each event's add and remove accessors are runtime-provided. Attaching the first handler
        /// connects to the COM object's ITallalorPicNotifySink connection point, and handlers run
        /// when the object calls out.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_InitConnectionEventHandler InitConnection;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyCreatedEventHandler NotifyCreated;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyDeletedEventHandler NotifyDeleted;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyChangedEventHandler NotifyChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyMovedEventHandler NotifyMoved;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyExchangedEventHandler NotifyExchanged;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifySetPointChangedEventHandler NotifySetPointChanged;
        /// <summary>
        /// Raised through the same source interface as the other notifications. Handlers take the
        /// delegate's signature, not a managed EventArgs.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler NotifyExecutionComplete;
        /// <summary>
        /// The last source event, wired through the same connection point as the rest.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event ITallalorPicNotifySink_NotifyStartRunSentEventHandler NotifyStartRunSent;
    }
}
