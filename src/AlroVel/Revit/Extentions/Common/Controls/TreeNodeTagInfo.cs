/*
 * Holds the Revit category, family and type element ids plus a preview bitmap for one tree node,
 * with every value changeable after construction through properties.
 */
namespace AlroVel.Revit.Extentions.Common.Controls;
public class TreeNodeTagInfo(Autodesk.Revit.DB.ElementId catId, Autodesk.Revit.DB.ElementId famId,
    Autodesk.Revit.DB.ElementId typeId, global::System.Drawing.Bitmap image) {
	/// <summary>
	/// FamilyId stays null here, so readers of FamilyId must expect nodes that carry only a
	/// category and type.
	/// </summary>
	public TreeNodeTagInfo(Autodesk.Revit.DB.ElementId catId, Autodesk.Revit.DB.ElementId typeId, global::System.Drawing.Bitmap image)
		: this(catId, null, typeId, image) {

	}

	/// <summary>
	/// Neither constructor sets this, so it starts false.
	/// </summary>
	public bool NoImage { get; set; }

	Autodesk.Revit.DB.ElementId _categoryId = catId;
	global::System.Drawing.Bitmap _previewImage = image;
	Autodesk.Revit.DB.ElementId _typeId = typeId;
	Autodesk.Revit.DB.ElementId _familyId = famId;

	public Autodesk.Revit.DB.ElementId TypeId {
		get => _typeId;
		set => _typeId = value;
	}

	public Autodesk.Revit.DB.ElementId FamilyId {
		get => _familyId;
		set => _familyId = value;
	}

	public global::System.Drawing.Bitmap PreviewImage {
		get => _previewImage;
		set => _previewImage = value;
	}

	public Autodesk.Revit.DB.ElementId CategoryId {
		get => _categoryId;
		set => _categoryId = value;
	}
}
