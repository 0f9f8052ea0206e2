/*
 * Declares the COM interop surface for driving an instrument controller: record structs, the
 * IChemInstrumentManager call interface, and an event surface for its notifications. To run a
 * sample, a caller fills an SWkl_SampleAttributeInfo, either an interactive or a worklist
 * execution record, and a data-analysis record, then passes them by reference to one of the Run
 * methods. The marshaler converts the BSTR, VARIANT and SAFEARRAY fields. Methods ending in C take
 * the pointer-based record forms, S_MethodInfoC and SWkl_DataAnalysisExecutionInfoC2. Their
 * counterparts take SAFEARRAY-based forms. Notifications come back through ITallalorPicNotifySink
 * and surface as .NET events via ITallalorPicNotifySink_Event, which ChemInstrumentManager
 * combines with the call interface.
 */
using System.Runtime.InteropServices;
using SIGNALBUFFERSERVICELib;
using System;

namespace LanneVik
{
    /// <summary>
    /// Six BSTR fields in fixed order, with no VARIANT slot; this is the element type of the
    /// S_MethodInfo macro arrays. Reordering fields or changing Pack shifts offsets the other side
    /// reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("CC472CD0-8FDE-428F-A851-E0BB16C434D6")]
    public struct S_ScriptInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrEngineName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrProjectName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrModuleName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrProcedureName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrInParameter;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDisplayString;
    }

    /// <summary>
    /// Unlike S_ScriptInfo, this has a VARIANT between the in-parameter and the display string, and
    /// uses Pack=8. The two are not interchangeable. SWkl_ExecutionInfo embeds this one inline, so
    /// its size feeds into that record's layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("F56F0079-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_ScriptInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrEngineName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrProjectName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrModuleName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrProcedureName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrInParameter;
        /// <summary>
        /// Marshaled as a VARIANT: a boxed int becomes VT_I4, a string VT_BSTR, and null becomes
        /// VT_EMPTY.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object m_varOutParameter;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDisplayString;
    }

    /// <summary>
    /// Used by GetMethodInfo and SetMethodInfo. Both macro fields travel as SAFEARRAYs of
    /// VT_RECORD, so any Array assigned to them must hold S_ScriptInfo elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("B16B44B0-8230-11D6-83BB-000064657374")]
    public struct S_MethodInfo
    {
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(S_ScriptInfo))]
        public Array m_sPreRunMacro;
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(S_ScriptInfo))]
        public Array m_sPostRunMacro;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrMethodDescription;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrMethodPath;
    }

    /// <summary>
    /// Same four slots as S_MethodInfo, but the macro lists are raw pointers; used by
    /// GetMethodInfoC and SetMethodInfoC.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss]
    [Guid("B16B44B1-8230-11D6-83BB-000064657374")]
    public struct S_MethodInfoC
    {
        /// <summary>
        /// A pointer-sized value passed through as is. Nothing in this struct describes or frees
        /// the memory it points to, so whoever fills it owns that memory.
        /// </summary>
        [ComConversionLoss]
        public IntPtr m_sPreRunMacro;
        [ComConversionLoss]
        public IntPtr m_sPostRunMacro;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrMethodDescription;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrMethodPath;
    }

    /// <summary>
    /// Each delegate below copies one ITallalorPicNotifySink method's parameter list exactly, so a
    /// handler sees the same arguments the sink call carries. ComVisible(false) keeps them out of
    /// what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_InitConnectionEventHandler(int connectionId, ref string name, ref string description);

    /// <summary>
    /// itemData is passed by ref, so a handler may assign to it. NotifyChanged has the same shape.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyCreatedEventHandler(int itemType, string itemName, string parentName, ref object itemData);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyDeletedEventHandler(int itemType, string itemName);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyChangedEventHandler(int itemType, string itemName, string parentName, ref object itemData);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyMovedEventHandler(int itemType, string itemName, string target);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyExchangedEventHandler(int itemType, string itemName, string other);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifySetPointChangedEventHandler(string setPoint);

    /// <summary>
    /// The result is untyped; handlers must test its runtime type before using it.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler(bool success, object result);

    [ComVisible(false)]
    public delegate void ITallalorPicNotifySink_NotifyStartRunSentEventHandler();

    /// <summary>
    /// The controller's outgoing interface. Its Guid is the one that
    /// ITallalorPicNotifySink_EventProvider.Init asks the connection point container for.
    /// </summary>
    [Guid("439D4531-0F7C-11D6-B578-0060B03D46AD")]
    [ComImport]
    public interface ITallalorPicNotifySink
    {
        /// <summary>
        /// There are no DispId attributes here, so calls bind by slot position in declaration
        /// order. Inserting or reordering a method moves every later slot.
        /// </summary>
        void InitConnection(int connectionId, ref string name, ref string description);
        void NotifyCreated(int itemType, string itemName, string parentName, ref object itemData);
        void NotifyDeleted(int itemType, string itemName);
        void NotifyChanged(int itemType, string itemName, string parentName, ref object itemData);
        void NotifyMoved(int itemType, string itemName, string target);
        void NotifyExchanged(int itemType, string itemName, string other);
        void NotifySetPointChanged(string setPoint);
        void NotifyExecutionComplete(bool success, object result);
        void NotifyStartRunSent();
    }

    /// <summary>
    /// The .NET form of ITallalorPicNotifySink: the runtime creates the provider named here to
    /// serve these events.
    /// </summary>
    [ComEventInterface(typeof(ITallalorPicNotifySink), typeof(ITallalorPicNotifySink_EventProvider))]
    [ComVisible(false)]
    public interface ITallalorPicNotifySink_Event
    {
        /// <summary>
        /// Event names match the sink's method names, and each delegate matches its method's
        /// parameters. Changing one of the three lists (sink, delegates, events) means changing all
        /// three in step.
        /// </summary>
        event ITallalorPicNotifySink_InitConnectionEventHandler InitConnection;
        event ITallalorPicNotifySink_NotifyCreatedEventHandler NotifyCreated;
        event ITallalorPicNotifySink_NotifyDeletedEventHandler NotifyDeleted;
        event ITallalorPicNotifySink_NotifyChangedEventHandler NotifyChanged;
        event ITallalorPicNotifySink_NotifyMovedEventHandler NotifyMoved;
        event ITallalorPicNotifySink_NotifyExchangedEventHandler NotifyExchanged;
        event ITallalorPicNotifySink_NotifySetPointChangedEventHandler NotifySetPointChanged;
        event ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler NotifyExecutionComplete;
        event ITallalorPicNotifySink_NotifyStartRunSentEventHandler NotifyStartRunSent;
    }

    /// <summary>
    /// Member order and DispIds must stay exactly as declared.
    /// </summary>
    [Guid("61F3DBA9-56D8-11D5-B52E-0060B03D46AD")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IChemInstrumentManager
    {
        /// <summary>
        /// DispIds run without gaps from 1 to 0x19 (25). From 16 on they are written in hex, so
        /// 0x10 follows 15.
        /// </summary>
        [DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.BStr)] string InstrumentName);
        [DispId(2)]
        void LoadMethod([In, MarshalAs(UnmanagedType.BStr)] string MethodPath);
        [DispId(3)]
        void SaveMethod([In, MarshalAs(UnmanagedType.BStr)] string MethodPath);
        /// <summary>
        /// The [In] ref struct parameters go by reference but are marshaled inward only, so changes
        /// the callee makes are not copied back to the caller's structs. This C form takes the
        /// pointer-based analysis record; RunSingleSample (0x12) takes the SAFEARRAY-based one.
        /// </summary>
        [DispId(4)]
        void RunSingleSampleC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_InteractiveSampleExecutionInfo pExecParams, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        [DispId(5)]
        void Stop();
        [DispId(6)]
        void Abort();
        /// <summary>
        /// Returns an IChemSignalBuffer from SIGNALBUFFERSERVICELib, marshaled as an interface
        /// pointer.
        /// </summary>
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IChemSignalBuffer GetSignalBufferService();
        /// <summary>
        /// Comes back as an untyped SAFEARRAY, so callers must check element types at runtime.
        /// GetOrderedDevicesList (0x15) has the same shape.
        /// </summary>
        [DispId(8)]
        Array GetListOfConfiguredDevices();
        [DispId(9)]
        void ShutDown();
        [DispId(10)]
        void RunWorklistSampleC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        /// <summary>
        /// The Ex variants add SWkl_NextSampleInfo between the execution record and the analysis
        /// record; the argument order must match.
        /// </summary>
        [DispId(11)]
        void RunWorklistSampleExC([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_NextSampleInfo pNextSampleInfo, [In] ref SWkl_DataAnalysisExecutionInfoC2 pDAExecInfo);
        [DispId(12)]
        S_MethodInfo GetMethodInfo();
        [DispId(13)]
        void SetMethodInfo([In] ref S_MethodInfo pMethodInfo);
        [DispId(14)]
        S_MethodInfoC GetMethodInfoC();
        [DispId(15)]
        void SetMethodInfoC([In] ref S_MethodInfoC pMethodInfo);
        /// <summary>
        /// Accepts any object and marshals it as its IUnknown pointer.
        /// </summary>
        [DispId(0x10)]
        void SetPicEngDetails([MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        [DispId(0x11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDevicesWithNoMethodSetPoint([In, MarshalAs(UnmanagedType.BStr)] string bstrMethodPath);
        [DispId(0x12)]
        void RunSingleSample([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_InteractiveSampleExecutionInfo pExecParams, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        /// <summary>
        /// Same arguments as RunWorklistSampleC (10), except the analysis record is the
        /// SAFEARRAY-based SWkl_DataAnalysisExecutionInfo2.
        /// </summary>
        [DispId(0x13)]
        void RunWorklistSample([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        [DispId(0x14)]
        void RunWorklistSampleEx([In] ref SWkl_SampleAttributeInfo pSampleInfo, [In] ref SWkl_ExecutionInfo pExecInfo, [In] ref SWkl_NextSampleInfo pNextSampleInfo, [In] ref SWkl_DataAnalysisExecutionInfo2 pNewDAExecInfo);
        [DispId(0x15)]
        Array GetOrderedDevicesList();
        /// <summary>
        /// When a C# caller omits vtReserved, the default 0 is boxed and sent as a VT_I4 VARIANT
        /// holding 0. UnlockController behaves the same.
        /// </summary>
        [DispId(0x16)]
        void LockController([Optional, DefaultParameterValue(0), In, MarshalAs(UnmanagedType.Struct)] object vtReserved);
        [DispId(0x17)]
        void UnlockController([Optional, DefaultParameterValue(0), In, MarshalAs(UnmanagedType.Struct)] object vtReserved);
        /// <summary>
        /// Returns an unsigned 32-bit value. DisableLockedMode takes a uint of the same width, so
        /// storing the result in an int would misread values above int.MaxValue.
        /// </summary>
        [DispId(0x18)]
        uint EnableLockedMode();
        [DispId(0x19)]
        void DisableLockedMode([In] uint dwCookie);
    }

    /// <summary>
    /// `new ChemInstrumentManager()` creates ChemInstrumentManagerClass and offers the controller's
    /// calls and its events.
    /// </summary>
    [Guid("61F3DBA9-56D8-11D5-B52E-0060B03D46AD")]
    [CoClass(typeof(ChemInstrumentManagerClass))]
    [ComImport]
    public interface ChemInstrumentManager : IChemInstrumentManager, ITallalorPicNotifySink_Event
    {
    }

    /// <summary>
    /// The sample record shared by every Run method. Pack=8 aligns the double fields on 8-byte
    /// boundaries, so field order and Pack together fix every offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("F56F0085-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_SampleAttributeInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrLabel;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrSampleID;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrSampleName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrRackCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrRackPosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrPlateCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrPlatePosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrSamplePosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrAcqMethod;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDAMethod;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDataFileName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrSampleType;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrMethodExecutionType;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrBalanceType;
        /// <summary>
        /// Four consecutive doubles. No units or ranges are stated or checked here.
        /// </summary>
        public double m_dInjectionVolume;
        public double m_dEquilibrationTime;
        public double m_dDilutionFactor;
        public double m_dWeightPerVolume;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDescription;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrBarcode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrReserved1;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrReserved2;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrReserved3;
        /// <summary>
        /// The reserved fields must stay even if unused; removing one shifts m_bstrCalibLevelName
        /// and the array field after it.
        /// </summary>
        public double m_dReserved4;
        public double m_dReserved5;
        public double m_dReserved6;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrCalibLevelName;
        /// <summary>
        /// Sent as a SAFEARRAY of VT_RECORD, so the Array must hold SWkl_SampleAttributeData
        /// elements.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(SWkl_SampleAttributeData))]
        public Array m_pSampleAttribDataArray;
    }

    /// <summary>
    /// One attribute entry: an ID, a field type, a header name, a declared data type and a VARIANT
    /// value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("F56F0084-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_SampleAttributeData
    {
        public int m_lAttributeID;
        public EnumFieldType m_enumAttrFieldType;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrAttrHeaderName;
        public EnumVarDataType m_enumVarDataType;
        /// <summary>
        /// Nothing in this struct checks that this VARIANT's type agrees with m_enumVarDataType;
        /// keeping them consistent is up to the code filling it.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object m_varDataValue;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrAttrSystemName;
    }

    /// <summary>
    /// The execution record for the single-sample Run methods.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("F56F0083-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_InteractiveSampleExecutionInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrUserName;
        public EnumRunType m_enumRunType;
        public int m_lNReadyTimeOut;
        /// <summary>
        /// A 16-bit integer, not a C# bool, so assign numeric values. The other short m_b fields in
        /// this file are declared the same way.
        /// </summary>
        public short m_bAutoIncr;
    }

    /// <summary>
    /// The execution record for the worklist Run methods. Each embedded SWkl_ScriptInfo sits
    /// inline, right after the short flag that precedes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("F56F0090-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_ExecutionInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrUserName;
        public EnumRunType m_enumRunType;
        public short m_bOverLappedInjection;
        public short m_bUseBarCode;
        public short m_bInjectOnMismatch;
        public int m_lNReadyTimeOut;
        /// <summary>
        /// m_SPreDAMacro is always marshaled whatever this flag holds, because it is a by-value
        /// field. The post-analysis pair below has the same layout.
        /// </summary>
        public short m_bUsePreDAMacro;
        public SWkl_ScriptInfo m_SPreDAMacro;
        public short m_bUsePostDAMacro;
        public SWkl_ScriptInfo m_SPostDAMacro;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrDescription;
        public short m_bStopWorklistOnDAError;
    }

    /// <summary>
    /// Repeats the position, acquisition-method and volume fields of SWkl_SampleAttributeInfo for
    /// the sample that follows; only the Ex run methods take it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("F56F0091-5B7C-11D5-9937-0060B0C344A9")]
    public struct SWkl_NextSampleInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrRackCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrRackPosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrPlateCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrPlatePosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrSamplePosition;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrAcqMethod;
        public double m_dInjectionVolume;
    }

    /// <summary>
    /// The analysis record for the C-suffixed Run methods. The package list is a raw pointer here
    /// rather than a SAFEARRAY.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss]
    [Guid("DDC86246-549F-46A0-A9DE-090372C1AF70")]
    public struct SWkl_DataAnalysisExecutionInfoC2
    {
        public EnumDAExecutionType m_enumDAExecType;
        /// <summary>
        /// Passed through as a plain pointer value; the struct says nothing about the length or
        /// lifetime of what it addresses.
        /// </summary>
        [ComConversionLoss]
        public IntPtr m_pDAPackageExecInfo;
    }

    /// <summary>
    /// The analysis record for the non-C Run methods. It carries the same execution type, with the
    /// package list as a SAFEARRAY of SWkl_DAPackageExecInfo records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("481E182E-E7A9-4739-B7E4-E6A9F47F5084")]
    public struct SWkl_DataAnalysisExecutionInfo2
    {
        public EnumDAExecutionType m_enumDAExecType;
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(SWkl_DAPackageExecInfo))]
        public Array m_pDAPackageExecInfo;
    }

    /// <summary>
    /// Four VARIANT fields, so each index and reserved slot can carry any VARIANT type; a null
    /// object goes as VT_EMPTY.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    [Guid("6B110B34-38E2-4ABB-BDEA-09308BE97507")]
    public struct SWkl_DAPackageExecInfo
    {
        [MarshalAs(UnmanagedType.Struct)]
        public object m_sSampleIndex;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_sMethodIndex;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_Reserved1;
        [MarshalAs(UnmanagedType.Struct)]
        public object m_Reserved2;
    }
}
