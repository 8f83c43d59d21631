/*
 * Builds placeholder parameter descriptors keyed by fixed GUID strings: a "by configuration"
 * entry, a "create new shared parameter" entry in two model types, and a read-only integer "Sort
 * Mark Number" descriptor. Display names come from TranslationUtilities, with English fallback
 * text. The Is... extension checks compare a uid against the same fields, so an item built here
 * can be recognized again by its Uid.
 */
using AlroVel.Revit.Extentions.Utilities;

namespace AlroVel.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses
{
    public static class AdditionalCalculatedParamInfoUtils
    {
        public static string ByConfigParamGuid = "6D0E0173-3C21-4896-B996-9FB0F8EF743B";
        public static string CreateSharedParamGuid = "9F2B2CB6-2F4E-4915-B0DB-F47B31083911";
        public static string CalculatedSortMarkParamGuid = "954C61B0-1066-4FE2-89EE-4832D32C8857";

        public static BimCore.Models.Parameters.ParamInfo ConstructByConfigurationParamInfo()
            => new BimCore.Models.Parameters.ParamInfo(ByConfigParamGuid, 
                                                       TranslationUtilities.GetText("globalCaptionParameterByConfiguration",
                                                                        "<Select Predefined Configuration with Parameter>"));

        /// <summary>
        /// Uses the same GUID and caption key as the ElementExtentions variant below, so either
        /// model type matches IsCreateSharedParamGuid.
        /// </summary>
        public static BimCore.Models.Parameters.ParamInfo ConstructCreateSharedParamParamInfo()
            => new BimCore.Models.Parameters.ParamInfo(CreateSharedParamGuid,
                                                            TranslationUtilities.GetText("globalCaptionCreateNewSharedParameterItem",
                                                                                        "<Create New Shared Parameter>"));

        /// <summary>
        /// StorageType.None and Virtual mark this entry as one with no stored value.
        /// </summary>
        public static ElementExtentions.ParameterInfo ConstructCreateSharedParamParameterInfo()
            => new ElementExtentions.ParameterInfo(TranslationUtilities.GetText("globalCaptionCreateNewSharedParameterItem",
                                                                                "<Create New Shared Parameter>"),
                                                   global::Autodesk.Revit.DB.StorageType.None)
            {
                Virtual = true,
                Uid = CreateSharedParamGuid
            };

        /// <summary>
        /// Uses the object-initializer form; the Uid is the calculated sort-mark GUID, and the
        /// storage type is Integer.
        /// </summary>
        public static BimCore.Models.Parameters.ParamInfo ConstructSortMarkNumberParameterData()
            => new BimCore.Models.Parameters.ParamInfo()
            {
                Uid = CalculatedSortMarkParamGuid,
                Name = TranslationUtilities.GetText("globalCaptionSortMarkNumber", 
                                                    "Sort Mark Number"),
                Source = BimCore.Enums.ParameterSource.ProjectParameter,
                ParamStorageType = global::Autodesk.Revit.DB.StorageType.Integer,
                IsReadOnly = true,
            };

        /// <summary>
        /// String equality is ordinal and case-sensitive, so a lowercase spelling of the GUID
        /// returns false, and so does a null uid.
        /// </summary>
        public static bool IsByConfigParam(this string uid)
            => uid == ByConfigParamGuid;
        public static bool IsCreateSharedParamGuid(this string uid)
            => uid == CreateSharedParamGuid;
        public static bool IsCalculatedSortMarkParamGuid(this string uid)
            => uid == CalculatedSortMarkParamGuid;
    }
}
