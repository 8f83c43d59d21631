/*
 * Runs the open-and-modify-families form end to end. Each test writes pipe-separated family
 * documents as .rfa files into a new temp folder and loads them into the form. It then checks one
 * of four things: the grid the form builds, the DataTable that DataConverter exports from that
 * grid, the values ApplyChanges saves back into the files, or the workbook ExportToExcel writes.
 * Load requires LoadFamilies to return an empty string, so every test starts from a form that took
 * all its paths. Width reopens a saved file through a new application and reads one type's Width.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser;
using AlroVel.Revit.SmartBrowser.Forms;
using AlroVel.SmartBrowser.BusinessLogic.ModifyFamilies;
using AlroVel.Wpf.Styles;
using AlroVel.Wpf.Styles.Utilities;
using Autodesk.Revit.DB;
using ClosedXML.Excel;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

public class ModifyFamiliesTests
{
    // Assembly Code is the built-in UNIFORMAT_CODE parameter (by its name); Frame Material holds a material.
    private const string Door = @"Document|Family|2023
Category|-2000023|Doors|Model
FamilyParameter|Width|Double|Type
FamilyParameter|Assembly Code|String|Type
FamilyParameter|Frame Material|ElementId|Type|Material
FamilyParameter|Fire Rating|String|Type|ReadOnly
FamilyType|900x2100
FamilyType|1000x2100
FamilyValue|900x2100|Width|0.9
FamilyValue|1000x2100|Width|1
FamilyValue|900x2100|Assembly Code|C1020";

    /// <summary>
    /// Has no Width parameter, so in a grid shared with the door its row gets a locked Width cell.
    /// </summary>
    private const string Window = @"Document|Family|2023
Category|-2000014|Windows|Model
FamilyParameter|Sill Height|Double|Type
FamilyType|600x1200
FamilyValue|600x1200|Sill Height|0.8";

    /// <summary>
    /// The GUID suffix gives every call its own folder, so files written by one test never collide
    /// with another's. The folders are left in place afterwards.
    /// </summary>
    private static string Folder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "ModifyFamilies" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    private static string Write(string folder, string name, string text)
    {
        // The .rfa extension is added here, so callers pass a bare name such as "Door" and get
        // back the full path to hand to Load or Width.
        var path = Path.Combine(folder, name + ".rfa");
        File.WriteAllText(path, text);
        return path;
    }

    private static OpenAndModifyFamiliesForm Load(params string[] paths)
    {
        var form = new OpenAndModifyFamiliesForm(new RevitApplication());
        // LoadFamilies returns text, and this helper lets no test go on unless that text is empty.
        Assert.Equal(string.Empty, form.LoadFamilies(paths));
        return form;
    }

    private static double Width(string path, string typeName)
    {
        var doc = new RevitApplication().OpenDocumentFile(path);
        var manager = doc.FamilyManager;
        // First throws if no type has that name. AsDouble gives a nullable value, which is read
        // through .Value after the document is closed.
        var value = manager.Types.Cast<FamilyType>().First(t => t.Name == typeName).AsDouble(manager.get_Parameter("Width"));
        // Closing with false discards changes, so reading a value never rewrites the file.
        doc.Close(false);
        return value.Value;
    }

    [Fact]
    public void GetDataOnTheFormsGridDropsInternalColumnsLocksCodeColumnsAndMapsColours()
    {
        var folder = Folder();
        using (var form = Load(Write(folder, "Door", Door), Write(folder, "Window", Window)))
        {
            // There is one row per family type: the door's two types, then the window's one. The
            // row indexes below depend on that order.
            Assert.Equal(3, form.Grid.Rows.Count);
            // The window has no Width and the door's Fire Rating is read-only: those cells are locked.
            Assert.True(form.Grid.Rows[2].Cells["Width"].ReadOnly);
            Assert.True(form.Grid.Rows[0].Cells["Fire Rating"].ReadOnly);
            Assert.False(form.Grid.Rows[0].Cells["Width"].ReadOnly);

            var data = new DataConverter().GetData(form.Grid);

            // The full path and the AGA columns must not reach the exported table at all. The GUID
            // column stays but is flagged invisible.
            foreach (var name in new[] { SBGlobalConstants.ColumnName_FullPath, SBGlobalConstants.ColumnName_AGACurrentFamilyTypeInfo,
                SBGlobalConstants.ColumnName_AGAoType, SBGlobalConstants.ColumnName_AGAFamilyParameters })
                Assert.False(data.Columns.Contains(name), name);
            Assert.Equal(false, data.Columns[SBGlobalConstants.ColumnName_GUID].ExtendedProperties["Visible"]);
            // Assembly Code and Frame Material are locked in the exported table, while Width, a
            // plain Double, stays editable.
            Assert.True(data.Columns["Assembly Code"].ReadOnly);
            Assert.True(data.Columns["Frame Material"].ReadOnly);
            Assert.False(data.Columns["Width"].ReadOnly);
            Assert.Equal("Doors", data.Rows[0][SBGlobalConstants.ColumnName_Category]);

            // Each exported row keeps the grid cell itself under the parameter name prefixed with
            // "dgvc_", so its style is read back from there.
            Color Exported(int row, string column) => ((DataGridViewCell)data.Rows[row]["dgvc_" + column]).Style.BackColor;
            // Editable cells alternate colour by row: row 0 plain, row 1 alternating. A locked
            // cell gets the read-only colour whatever its row, as the window's Width in row 2 and
            // the door's Fire Rating in row 0 show.
            Assert.Equal(ColorUtils.GetColor(ThemeResourceKey.GridViewEnabledCell), Exported(0, "Width"));
            Assert.Equal(ColorUtils.GetColor(ThemeResourceKey.GridViewEnabledCellAlternating), Exported(1, "Width"));
            Assert.Equal(ColorUtils.GetColor(ThemeResourceKey.GridViewReadOnlyCell), Exported(2, "Width"));
            Assert.Equal(ColorUtils.GetColor(ThemeResourceKey.GridViewReadOnlyCell), Exported(0, "Fire Rating"));
        }
    }

    [Fact]
    public void ApplyWritesTheEditedValueToItsTypeAndSavesTheFamily()
    {
        var door = Write(Folder(), "Door", Door);
        using (var form = Load(door))
        {
            ((DataTable)form.Grid.DataSource).Rows[1]["Width"] = "1.2";

            // The edit goes through the DataTable behind the grid, where row 1 is 1000x2100. The
            // report opens with "1 of 1 ", while the failing test below expects "0 of 1 " for the
            // same file.
            Assert.StartsWith("1 of 1 ", form.ApplyChanges());
        }
        // Reopening the file shows the new Width reached 1000x2100 only, while 900x2100 kept its
        // 0.9.
        Assert.Equal(1.2, Width(door, "1000x2100"));
        Assert.Equal(0.9, Width(door, "900x2100"));
    }

    [Fact]
    public void ApplyWithAValueThatCannotBeSetLeavesTheFileAndReportsIt()
    {
        var door = Write(Folder(), "Door", Door);
        using (var form = Load(door))
        {
            var table = (DataTable)form.Grid.DataSource;
            // A non-numeric Width on one type fails the whole file, even though the other type's
            // edit is valid.
            table.Rows[0]["Width"] = "wide";
            table.Rows[1]["Width"] = "1.2";

            var report = form.ApplyChanges();

            // Nothing is saved, and the report names the file that failed.
            Assert.StartsWith("0 of 1 ", report);
            Assert.Contains("Door.rfa", report);
            // The valid edit is still Modified, so the table keeps the pending change after a
            // failed apply.
            Assert.Equal(DataRowState.Modified, table.Rows[1].RowState);
        }
        // The file text is unchanged, so a failed apply leaves no partial save behind.
        Assert.Equal(Door, File.ReadAllText(door));
    }

    [Fact]
    public void ExportWritesTheVisibleColumnsWithTheirCellColours()
    {
        var folder = Folder();
        var xlsx = Path.Combine(folder, "families.xlsx");
        // The form is disposed as soon as the export is written, so the workbook is checked from
        // the file alone.
        using (var form = Load(Write(folder, "Door", Door), Write(folder, "Window", Window)))
            form.ExportToExcel(xlsx);

        using (var workbook = new XLWorkbook(xlsx))
        {
            var sheet = workbook.Worksheet(1);
            // Headers sit in row 1. Only visible columns may appear there, so GUID, full path and
            // every dgvc_ column are left out.
            var headers = sheet.Row(1).CellsUsed().Select(c => c.GetString()).ToList();
            Assert.Contains("Width", headers);
            Assert.Contains(SBGlobalConstants.ColumnName_Category, headers);
            Assert.DoesNotContain(SBGlobalConstants.ColumnName_GUID, headers);
            Assert.DoesNotContain(SBGlobalConstants.ColumnName_FullPath, headers);
            Assert.DoesNotContain(headers, h => h.StartsWith("dgvc_"));

            // ClosedXML columns are 1-based, hence the +1 on the list index. Data row 2 is the
            // door's 900x2100 type.
            var width = headers.IndexOf("Width") + 1;
            Assert.Equal("0.9", sheet.Cell(2, width).GetString());
            // Colours are compared by ARGB value, because Color equality also compares whether a
            // colour is named.
            Assert.Equal(ColorUtils.GetColor(ThemeResourceKey.GridViewEnabledCell).ToArgb(), sheet.Cell(2, width).Style.Fill.BackgroundColor.Color.ToArgb());
        }
    }
}
