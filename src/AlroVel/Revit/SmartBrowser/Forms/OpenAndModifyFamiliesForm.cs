using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser.Interfaces;
using AlroVel.Revit.SmartBrowser.ModifyManager;
using AlroVel.SmartBrowser.BusinessLogic.ModifyFamilies;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.Wpf.Styles;
using AlroVel.Wpf.Styles.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace AlroVel.Revit.SmartBrowser.Forms
{
    /// <summary>
    /// One grid row per family type and a column per family parameter; Apply writes the changed
    /// values back to the family files, Export writes the grid to an Excel file.
    /// </summary>
    public class OpenAndModifyFamiliesForm : Form
    {
        private static readonly string[] HiddenColumns =
        {
            SBGlobalConstants.ColumnName_FullPath, SBGlobalConstants.ColumnName_GUID, SBGlobalConstants.ColumnName_Category,
            SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo, SBGlobalConstants.ColumnName_AGAoType,
            SBGlobalConstants.ColumnName_AGAFamilyParameters
        };

        private static readonly string[] FixedColumns =
        {
            SBGlobalConstants.ColumnName_FamilyName, SBGlobalConstants.ColumnName_TypeName
        };

        private readonly Application _application;
        private readonly IDataConverter _dataConverter = new DataConverter();
        private readonly DataGridView _grid;

        public OpenAndModifyFamiliesForm(Application application)
        {
            _application = application;
            Name = "OpenAndModifyFamiliesForm";
            Text = "Open and modify families";
            Size = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;

            _grid = new DataGridView
            {
                Name = "dataGridViewFamilies",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false
            };
            // A list-typed column gets no generated grid column, so it is bound by hand.
            _grid.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = SBGlobalConstants.ColumnName_AGAFamilyParameters,
                DataPropertyName = SBGlobalConstants.ColumnName_AGAFamilyParameters
            });
            _grid.DataBindingComplete += (s, e) => SetCellStates();

            var buttonApply = new Button { Name = "buttonApply", Text = "Apply", Dock = DockStyle.Right };
            var buttonExport = new Button { Name = "buttonExport", Text = "Export", Dock = DockStyle.Right };
            var buttonClose = new Button { Name = "buttonClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            buttonApply.Click += (s, e) => TaskDialog.Show(Text, ApplyChanges());
            buttonExport.Click += (s, e) => Export();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(buttonApply);
            buttons.Controls.Add(buttonExport);
            buttons.Controls.Add(buttonClose);
            CancelButton = buttonClose;

            Controls.Add(_grid);
            Controls.Add(buttons);
        }

        public DataGridView Grid => _grid;

        #region Reading

        /// <summary>
        /// Reads the types and parameters of the family files into the grid. Returns the files that
        /// could not be read, one a line; empty when all were read.
        /// </summary>
        public string LoadFamilies(IEnumerable<string> paths)
        {
            var failed = new List<string>();
            var table = new DataTable("Families");
            table.Columns.Add(SBGlobalConstants.ColumnName_GUID, typeof(string));
            table.Columns.Add(SBGlobalConstants.ColumnName_FullPath, typeof(string));
            table.Columns.Add(SBGlobalConstants.ColumnName_Category, typeof(string));
            table.Columns.Add(SBGlobalConstants.ColumnName_FamilyName, typeof(string));
            table.Columns.Add(SBGlobalConstants.ColumnName_TypeName, typeof(string));
            table.Columns.Add(SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo, typeof(FamilyTypeInfo));
            table.Columns.Add(SBGlobalConstants.ColumnName_AGAoType, typeof(oType));
            table.Columns.Add(SBGlobalConstants.ColumnName_AGAFamilyParameters, typeof(List<ParameterData>));
            foreach (var path in paths)
            {
                Document doc = null;
                try
                {
                    doc = _application.OpenDocumentFile(path);
                    AddFamilyRows(table, doc);
                }
                catch (Exception e)
                {
                    failed.Add(Path.GetFileName(path) + ": " + e.Message);
                }
                finally
                {
                    doc?.Close(false);
                }
            }
            table.AcceptChanges();
            _grid.DataSource = table;
            SetCellStates();
            return string.Join(Environment.NewLine, failed);
        }

        private static void AddFamilyRows(DataTable table, Document doc)
        {
            var familyManager = doc.FamilyManager;
            var category = doc.OwnerFamily?.FamilyCategory?.Name ?? string.Empty;
            var family = new oFamily { FamilyName = doc.Title, Path = doc.PathName, CategoryName = category };
            var parameters = familyManager.Parameters.Cast<FamilyParameter>().ToList();
            var familyParameters = parameters.Select(p => ToParameterData(p, null)).ToList();
            foreach (var parameter in familyParameters.Where(p => !table.Columns.Contains(p.ParameterName)))
                table.Columns.Add(parameter.ParameterName, typeof(string));

            foreach (var familyType in familyManager.Types.Cast<FamilyType>())
            {
                var type = new oType { Name = familyType.Name, Family = family };
                family.Types.Add(type);
                var row = table.NewRow();
                row[SBGlobalConstants.ColumnName_GUID] = Guid.NewGuid().ToString();
                row[SBGlobalConstants.ColumnName_FullPath] = doc.PathName;
                row[SBGlobalConstants.ColumnName_Category] = category;
                row[SBGlobalConstants.ColumnName_FamilyName] = family.FamilyName;
                row[SBGlobalConstants.ColumnName_TypeName] = familyType.Name;
                row[SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo] = new FamilyTypeInfo
                {
                    TypeName = familyType.Name,
                    CategoryName = category,
                    typeParamsCurrent = parameters.Where(p => !p.IsInstance).Select(p => ToParameterData(p, familyType)).ToList()
                };
                row[SBGlobalConstants.ColumnName_AGAoType] = type;
                row[SBGlobalConstants.ColumnName_AGAFamilyParameters] = familyParameters;
                foreach (var parameter in parameters)
                    row[parameter.Definition.Name] = (object)ValueOf(familyType, parameter) ?? DBNull.Value;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// The parameter's data with the type's value; no value when type is null.
        /// </summary>
        private static ParameterData ToParameterData(FamilyParameter parameter, FamilyType type)
        {
            return new ParameterData
            {
                ParameterName = parameter.Definition.Name,
                ParameterNameGuid = parameter.IsShared ? parameter.GUID.ToString() : null,
                // Built-in parameters carry their BuiltInParameter value as id.
                BuiltInParam = parameter.Id.Value < 0 ? (BuiltInParameter)parameter.Id.Value : BuiltInParameter.INVALID,
                BuiltInParameterType = parameter.Definition.GetDataType(),
                StorageType = parameter.StorageType,
                IsReadOnly = parameter.IsReadOnly,
                Value = type == null ? null : ValueOf(type, parameter)
            };
        }

        private static string ValueOf(FamilyType type, FamilyParameter parameter)
        {
            if (!type.HasValue(parameter))
                return null;
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return type.AsDouble(parameter)?.ToString("R", CultureInfo.InvariantCulture);
                case StorageType.Integer:
                    return type.AsInteger(parameter)?.ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    return type.AsElementId(parameter)?.ToString();
                default:
                    return type.AsString(parameter);
            }
        }

        /// <summary>
        /// Hides the internal columns and locks and colours the cells that cannot be set: the fixed
        /// columns and the parameters a family lacks or holds read-only.
        /// </summary>
        private void SetCellStates()
        {
            foreach (DataGridViewColumn column in _grid.Columns)
            {
                if (HiddenColumns.Contains(column.Name))
                    column.Visible = false;
                if (HiddenColumns.Contains(column.Name) || FixedColumns.Contains(column.Name))
                    column.ReadOnly = true;
            }
            foreach (DataGridViewRow row in _grid.Rows)
            {
                var familyParameters = row.Cells[SBGlobalConstants.ColumnName_AGAFamilyParameters].Value as List<ParameterData>;
                foreach (DataGridViewColumn column in _grid.Columns)
                {
                    var cell = row.Cells[column.Index];
                    if (!column.ReadOnly)
                    {
                        var parameter = familyParameters?.Find(p => p.ParameterName == column.Name);
                        cell.ReadOnly = parameter == null || parameter.IsReadOnly;
                    }
                    cell.Style.BackColor = cell.ReadOnly
                        ? ColorUtils.GetColor(ThemeResourceKey.BaseLow)
                        : ColorUtils.GetColor(row.Index % 2 == 0 ? ThemeResourceKey.SecondaryLows : ThemeResourceKey.BaseMedium);
                }
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes every changed value to its family type, one transaction per family, and saves the
        /// family. A family that fails keeps its changes in the grid. Returns the report.
        /// </summary>
        public string ApplyChanges()
        {
            _grid.EndEdit();
            var table = (DataTable)_grid.DataSource;
            if (_grid.BindingContext != null)
                _grid.BindingContext[table].EndCurrentEdit();
            var saved = 0;
            var failed = new List<string>();
            var families = table.Rows.Cast<DataRow>()
                .Where(r => r.RowState == DataRowState.Modified)
                .GroupBy(r => (string)r[SBGlobalConstants.ColumnName_FullPath])
                .ToList();
            foreach (var family in families)
            {
                Document doc = null;
                try
                {
                    doc = _application.OpenDocumentFile(family.Key);
                    var familyManager = doc.FamilyManager;
                    using (var transaction = new Transaction(doc, "Modify family types"))
                    {
                        transaction.Start();
                        foreach (var row in family)
                        {
                            var typeName = (string)row[SBGlobalConstants.ColumnName_TypeName];
                            familyManager.CurrentType = familyManager.Types.Cast<FamilyType>().First(t => t.Name == typeName);
                            foreach (var parameter in (List<ParameterData>)row[SBGlobalConstants.ColumnName_AGAFamilyParameters])
                            {
                                var value = row[parameter.ParameterName];
                                if (!Equals(row[parameter.ParameterName, DataRowVersion.Original], value))
                                    SetValue(familyManager, familyManager.get_Parameter(parameter.ParameterName), value as string);
                            }
                        }
                        transaction.Commit();
                    }
                    doc.Save();
                    foreach (var row in family)
                        row.AcceptChanges();
                    saved++;
                }
                catch (Exception e)
                {
                    failed.Add(Path.GetFileName(family.Key) + ": " + e.Message);
                }
                finally
                {
                    doc?.Close(false);
                }
            }

            var report = saved + " of " + families.Count + " changed families saved.";
            if (failed.Count > 0)
                report += Environment.NewLine + "Failed:" + Environment.NewLine + string.Join(Environment.NewLine, failed);
            return report;
        }

        private static void SetValue(FamilyManager familyManager, FamilyParameter parameter, string text)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    familyManager.Set(parameter, double.Parse(text, CultureInfo.InvariantCulture));
                    break;
                case StorageType.Integer:
                    familyManager.Set(parameter, int.Parse(text, CultureInfo.InvariantCulture));
                    break;
                case StorageType.ElementId:
                    familyManager.Set(parameter, new ElementId(long.Parse(text, CultureInfo.InvariantCulture)));
                    break;
                default:
                    familyManager.Set(parameter, text ?? string.Empty);
                    break;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the grid's visible columns to an Excel file, each cell filled with its exported
        /// colour.
        /// </summary>
        public void ExportToExcel(string path)
        {
            var data = _dataConverter.GetData(_grid);
            var columns = data.Columns.Cast<DataColumn>()
                .Where(c => !c.ColumnName.StartsWith("dgvc_") && !Equals(c.ExtendedProperties["Visible"], false))
                .ToList();
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("Families");
                for (var c = 0; c < columns.Count; c++)
                {
                    var name = columns[c].ColumnName;
                    sheet.Cell(1, c + 1).Value = name;
                    for (var r = 0; r < data.Rows.Count; r++)
                    {
                        var cell = sheet.Cell(r + 2, c + 1);
                        cell.Value = data.Rows[r][columns[c]].ToString();
                        var styledCell = data.Columns.Contains("dgvc_" + name) ? data.Rows[r]["dgvc_" + name] as DataGridViewCell : null;
                        if (styledCell != null && !styledCell.Style.BackColor.IsEmpty)
                            cell.Style.Fill.BackgroundColor = XLColor.FromColor(styledCell.Style.BackColor);
                    }
                }
                workbook.SaveAs(path);
            }
        }

        private void Export()
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx", FileName = "Families.xlsx" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    ExportToExcel(dialog.FileName);
                    TaskDialog.Show(Text, "Exported to " + dialog.FileName);
                }
                catch (Exception e)
                {
                    TaskDialog.Show(Text, e.Message);
                }
            }
        }

        #endregion
    }
}
