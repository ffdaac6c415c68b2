namespace Frame3D
{
    public enum LoadCaseType { DEAD, LIVE, OTHER }

    public enum ComboType { ADD, ENVELOPE }

    public enum ModeComboType { SRSS, CQC }

    public enum ResponseSpectrumDirection { UX, UY, UZ }

    public enum LoadDefinitionFromStartingNode { Absolutely, Relatively }

    internal enum MemberType { }
}

namespace SparseIndexing
{
    internal class SparseIndex
    {
    }
}
