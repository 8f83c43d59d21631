using Autodesk.Revit.DB;

namespace AlroVel.ElementUtils
{
    public static class ParameterUtilsAc
    {
        /// <summary>
        /// The built-in parameter holding a type's classification code (OmniClass Number).
        /// </summary>
        public static BuiltInParameter GetClassificationCode()
        {
            return BuiltInParameter.OMNICLASS_CODE;
        }

        /// <summary>
        /// The built-in parameter holding a type's assembly code (Uniformat).
        /// </summary>
        public static BuiltInParameter GetAssemblyCode()
        {
            return BuiltInParameter.UNIFORMAT_CODE;
        }
    }
}
