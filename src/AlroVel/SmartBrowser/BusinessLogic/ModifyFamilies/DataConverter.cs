/*
 * Builds a detached copy of a DataGridView's bound DataTable for use outside the grid. GetData
 * drops internal path and metadata columns, hides the GUID column, and for each editable column
 * samples the first row through ExtractParameterDataFromCell to decide whether the copied column
 * becomes read-only. Every non-GUID grid column also gets a hidden "dgvc_" companion column. That
 * column holds a clone of each grid cell whose back colour has been mapped from theme colours to
 * grid-view cell colours. ExtractParameterDataFromCell finds a column's ParameterData in the row's
 * current family type info, falling back to the row's family parameter list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using AlroVel.Revit.SmartBrowser;
using AlroVel.Revit.SmartBrowser.ModifyManager;
using AlroVel.Wpf.Styles;
using AlroVel.Wpf.Styles.Utilities;
using AlroVel.Revit.Extentions.Utilities;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.Revit.SmartBrowser.Interfaces;

namespace AlroVel.SmartBrowser.BusinessLogic.ModifyFamilies
{
    public class DataConverter : IDataConverter
    {
        public DataTable GetData(DataGridView dataGridView)
        {
            // Copy() duplicates schema and rows, so the column removals and additions below never
            // touch the table the grid is bound to; the cast throws if DataSource is not a
            // DataTable.
            DataTable dt = ((DataTable)dataGridView.DataSource).Copy();
            List<string> hideCols = new List<string>();
            hideCols.Add(SBGlobalConstants.ColumnName_FullPath);
            hideCols.Add(SBGlobalConstants.ColumnName_PngPath);
            hideCols.Add(SBGlobalConstants.ColumnName_DwfxPath);
            hideCols.Add(SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo);
            hideCols.Add(SBGlobalConstants.ColumnName_AGAoType);
            hideCols.Add(SBGlobalConstants.ColumnName_AGAFamilyParameters);
            // Columns that are not present are skipped silently, so grids lacking some of these
            // columns still work.
            foreach (string s in hideCols)
            {
                if (dt.Columns.Contains(s))
                    dt.Columns.Remove(s);
            }
            // The GUID column is kept because the row loop below uses it to match grid rows to
            // table rows; it is only flagged hidden through the "Visible" extended property.
            if (dt.Columns.Contains(SBGlobalConstants.ColumnName_GUID))
                dt.Columns[SBGlobalConstants.ColumnName_GUID].ExtendedProperties.Add("Visible", false);
            foreach (DataGridViewColumn dataGridViewColumn in dataGridView.Columns)
            {
                if (dataGridViewColumn.Name != SBGlobalConstants.ColumnName_GUID)
                {
                    // Only the first grid row is sampled, and its parameter data is taken to
                    // describe the whole column; an empty grid or a read-only column skips the
                    // check entirely.
                    if (!dataGridViewColumn.ReadOnly && dataGridView.Rows.Count > 0)
                    {
                        FamilyTypeInfo familyTypeInfo = default;
                        var parameterData = ExtractParameterDataFromCell(dataGridView.Rows[0]
                            .Cells[dataGridViewColumn.Name], ref familyTypeInfo);
                        if (parameterData != null)
                        {
                            BuiltInParameter classificationCodeBuiltInParameter = ElementUtils
                                .ParameterUtilsAc.GetClassificationCode();
                            BuiltInParameter assemblyCodeBuiltInParameter = ElementUtils.ParameterUtilsAc
                                .GetAssemblyCode();
                            // Classification code, assembly code and the built-in parameter with
                            // the fixed id -1005501 are made read-only in the copy even when
                            // editable in the grid.
                            if (parameterData.BuiltInParam == classificationCodeBuiltInParameter || 
                                parameterData.BuiltInParam == assemblyCodeBuiltInParameter ||
                                parameterData.BuiltInParam == (BuiltInParameter)(-1005501))
                            {
                                dt.Columns[dataGridViewColumn.Name].ReadOnly = true;
                            }
                            else if (parameterData.BuiltInParameterType == SpecTypeId.Reference.Material)
                            {
                                dt.Columns[dataGridViewColumn.Name].ReadOnly = true;
                            }
                        }

                    }
                    // Each non-GUID column gets a hidden companion, e.g. grid column "Width" gets
                    // "dgvc_Width", typed DataGridViewCell so it can carry the styled cell itself.
                    dt.Columns.Add("dgvc_" + dataGridViewColumn.Name, typeof(DataGridViewCell));
                    dt.Columns["dgvc_" + dataGridViewColumn.Name].ExtendedProperties.Add("Visible", false);
                }
            }
            // Keys are theme colours that grid cells may carry, and values are the grid-view cell
            // colours that colorTransformation maps them to.
            Dictionary<System.Drawing.Color, System.Drawing.Color> colorDict = new Dictionary<System.Drawing.Color, System.Drawing.Color>()
            {
                {ColorUtils.GetColor(ThemeResourceKey.BaseLow), ColorUtils.GetColor(ThemeResourceKey.GridViewReadOnlyCell) },
                { ColorUtils.GetColor(ThemeResourceKey.SecondaryLows),ColorUtils.GetColor(ThemeResourceKey.GridViewEnabledCell)},
                {ColorUtils.GetColor(ThemeResourceKey.BaseMedium),ColorUtils.GetColor(ThemeResourceKey.GridViewEnabledCellAlternating) },
                { ColorUtils.GetColor(ThemeResourceKey.SecondaryMediumLow),ColorUtils.GetColor(ThemeResourceKey.GridViewSelectedCell)},
                {ColorUtils.GetColor(ThemeResourceKey.SecondaryMedium), ColorUtils.GetColor(ThemeResourceKey.GridViewSelectedCellAlternating)}
            };
            Transformation<System.Drawing.Color> colorTransformation = new Transformation<System.Drawing.Color>()
            {
                TransformationItems = colorDict
            };
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                try
                {
                    // The grid row is matched to its table row by a Select filter such as GUID =
                    // 'abc'; a null GUID value throws here and the catch below skips the row.
                    var filterstr = string.Format("{0} = '{1}'", SBGlobalConstants.ColumnName_GUID, row.Cells[
                        SBGlobalConstants.ColumnName_GUID].Value.ToString());
                    DataRow dtr = dt.Select(filterstr).FirstOrDefault();
                    // Grid rows whose GUID has no table row are skipped.
                    if (dtr == null)
                        continue;
                    foreach (DataGridViewColumn dataGridViewColumn in dataGridView.Columns)
                    {
                        if (dataGridViewColumn.Name != SBGlobalConstants.ColumnName_GUID)
                        {
                            // The cell is cloned so restyling it leaves the live grid cell
                            // unchanged.
                            var clonedCell = (DataGridViewCell)row.Cells[dataGridViewColumn.Name].Clone();
                            // The effective back colour is the first non-empty one among the cell
                            // style, the column default style and the row default style.
                            var formerColor = !row.Cells[dataGridViewColumn.Name].Style.BackColor.IsEmpty ?
                                row.Cells[dataGridViewColumn.Name].Style.BackColor : !dataGridViewColumn.DefaultCellStyle.BackColor
                                .IsEmpty ? dataGridViewColumn.DefaultCellStyle.BackColor : row.DefaultCellStyle.BackColor;
                            clonedCell.Style.BackColor = colorTransformation.Transform(formerColor);
                            dtr["dgvc_" + dataGridViewColumn.Name] = clonedCell;
                        }
                    }
                }
                catch { }
            }
            // Marks the table so consumers know the dgvc_ columns carry colour information.
            dt.ExtendedProperties.Add("ColorsIncluded", true);
            return dt;
        }

        /// <summary>
        /// Returns the ParameterData whose name or name GUID equals the cell's column name, or null
        /// when none is found or any step throws.
        /// </summary>
        private ParameterData ExtractParameterDataFromCell(DataGridViewCell cell, ref FamilyTypeInfo familyTypeInfo)
        {
            try
            {
                familyTypeInfo = cell.OwningRow.Cells[SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo].Value as FamilyTypeInfo;
                if (familyTypeInfo != null)
                {
                    // This writes the category onto the FamilyTypeInfo object held in the grid
                    // cell, not onto a copy.
                    familyTypeInfo.CategoryName = cell.OwningRow.Cells[SBGlobalConstants.ColumnName_Category].Value.ToString();
                }
                // If the row has no FamilyTypeInfo this line throws, the outer catch returns null,
                // and the family parameter fallback is not reached.
                var parameterData = familyTypeInfo.typeParamsCurrent.Find(p => p.ParameterName == cell.OwningColumn.Name ||
                    p.ParameterNameGuid == cell.OwningColumn.Name);

                if (parameterData == null)
                {
                    try
                    {
                        var familyParameters = cell.OwningRow
                            .Cells[SBGlobalConstants.ColumnName_AGAFamilyParameters].Value as List<ParameterData>;
                        // The fallback list is searched only when it is present and non-empty;
                        // errors there leave parameterData null.
                        if (!Utilities.CollectionUtils.IsNullOrEmptyIList(familyParameters))
                        {
                            parameterData = familyParameters.Find(x => x.ParameterName == cell.OwningColumn.Name ||
                                      x.ParameterNameGuid == cell.OwningColumn.Name);
                        }
                    }
                    catch
                    {

                    }
                }
                return parameterData;

            }
            catch { }
            return null;
        }
    }
}
