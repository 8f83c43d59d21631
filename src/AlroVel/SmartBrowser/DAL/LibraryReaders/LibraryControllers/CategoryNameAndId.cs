/*
 * Pairs a category name with a numeric id; equality and hashing use only the id, so entries with
 * different names but the same id match.
 */
namespace AlroVel.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
public class CategoryNameAndId : IEquatable<CategoryNameAndId>
{
    public string Name { get; set; }
    public long Id { get; set; } = -1;
    public CategoryNameAndId(string name, long id)
    {
        Name = name;
        Id = id;
    }

    public override bool Equals(object obj) => Equals(obj as CategoryNameAndId);

    public bool Equals(CategoryNameAndId other)
    {
        // A null argument gives a null id, which never equals a long, so the result is false.
        return Id == other?.Id;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}
