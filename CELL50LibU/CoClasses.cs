namespace CELL50LibU
{
    using System.Runtime.InteropServices;

    // Coclass interfaces, as a type library import declares them: each is its default interface
    // under the same Guid, and names the class that `new` creates.
    [ComImport, Guid("21246545-5F55-44C8-80B9-18851117524B"), CoClass(typeof(MgRangeClass))]
    public interface MgRange : IMgRange
    {
    }

    [ComImport, Guid("2D9BCFC4-5656-4A86-A026-9508D36D7404"), CoClass(typeof(MgGeneralCellClass))]
    public interface MgGeneralCell : IMgGeneralCell
    {
    }

    [ComImport, Guid("2E856EE1-025A-41E6-9FEA-62A852ECCBC0"), CoClass(typeof(MgSheetClass))]
    public interface MgSheet : IMgSheet
    {
    }

    [ComImport, Guid("6E98A59F-76C4-4421-B33A-21D1ED823C00"), CoClass(typeof(MgTextCellClass))]
    public interface MgTextCell : IMgTextCell
    {
    }

    [ComImport, Guid("D00B747D-57BE-48A8-BA60-85426070EDC2"), CoClass(typeof(MgNumberCellClass))]
    public interface MgNumberCell : IMgNumberCell
    {
    }

    [ComImport, Guid("828E63B4-EE16-4BD8-98DC-6CFDFE5E8292"), CoClass(typeof(MgHyperLinkCellClass))]
    public interface MgHyperLinkCell : IMgHyperLinkCell
    {
    }

    [ComImport, Guid("ABACB433-9360-4156-9569-31A64F765024"), CoClass(typeof(MgFloatClass))]
    public interface MgFloat : IMgFloat
    {
    }

    [ComImport, Guid("2AF06D4D-1347-4561-A6E2-0CC5AE78C926"), CoClass(typeof(MgComboBoxCellClass))]
    public interface MgComboBoxCell : IMgComboBoxCell
    {
    }

    [ComImport, Guid("1C6D658D-1B5B-4130-B26A-9754BACE31D4"), CoClass(typeof(MgButtonCellClass))]
    public interface MgButtonCell : IMgButtonCell
    {
    }

    [ComImport, Guid("C5AFDA6A-5711-4B1B-8E0B-DB20132990E7"), CoClass(typeof(MgUtilClass))]
    public interface MgUtil : IMgUtil
    {
    }

    [ComImport, Guid("87DDAD5B-743D-4FD5-A454-C56526A8872F"), CoClass(typeof(MgPrintClass))]
    public interface MgPrint : IMgPrint
    {
    }

    [ComImport, Guid("895CA272-F7A0-4729-8E09-5226953DABBB"), CoClass(typeof(CellPlusClass))]
    public interface CellPlus : ICellPlus
    {
    }

}
