// Stand-in for the interop assemblies of four other COM type libraries (HpChemIfc, AUTOIFACETYPELIBLib,
// INSTIFACETYPELIBLib, SIGNALBUFFERSERVICELib) that can't be had here. It holds only the types that
// Interop.LanneVik names, with only the members that a line of it needs; the real libraries define more.
namespace HpChemIfc
{
    public interface IChemDataAccess
    {
    }

    public interface IChemResource
    {
    }

    public interface IChemInstrumentComponent
    {
        void Abort();
    }

    public interface IChemDevices
    {
    }

    public interface IChemLocKeywords
    {
    }

    public interface IChemFormatDesc
    {
    }

    public interface IChemSubStructureTypes
    {
    }

    public interface _ComstubDLL
    {
    }

    public enum ACQ_OpCodes
    {
    }
}

namespace AUTOIFACETYPELIBLib
{
    public struct ResourceComponent
    {
    }
}

namespace INSTIFACETYPELIBLib
{
    public enum ENUM_SETPOINTDIRTY
    {
    }
}

namespace SIGNALBUFFERSERVICELib
{
    public interface IChemSignalBuffer
    {
    }
}
