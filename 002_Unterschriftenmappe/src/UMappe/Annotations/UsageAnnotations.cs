using System;

namespace UMappe.Annotations
{
    /// <summary>
    /// Specify the details of an implicitly used symbol.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Indicates that any use of the symbol will be assumed as the symbol is used implicitly.
        ///  </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Indicates that access to the symbol should be considered as implicit use.
        ///  </summary>
        Access = 1,
        /// <summary>Indicates that the symbol could be assigned in implicit use manner.
        ///  </summary>
        Assign = 2,
        /// <summary> Indicates that instantiation of a class with fixed constructor signature should be considered as implicit use.
        ///  <remarks>Fixed constructor signature means that the constructor can only have (optional) parameters of the following types: <see cref="System.Attribute"/>, <see cref="System.Type"/></remarks>
        ///  </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates that instantiation of a class regardless to constructor signature should be considered as implicit use.
        ///  </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
