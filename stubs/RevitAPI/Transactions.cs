// Stand-in for the Revit API (Autodesk.Revit.DB): transactions with roll back, and failure processing.
namespace Autodesk.Revit.DB;

public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }
public enum FailureProcessingResult { Continue, ProceedWithCommit, ProceedWithRollBack }
public enum FailureResolutionType { Invalid, Default }

public interface IFailuresPreprocessor
{
    FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
}

public class FailureHandlingOptions
{
    internal IFailuresPreprocessor preprocessor;
    public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor failuresPreprocessor)
    {
        preprocessor = failuresPreprocessor;
        return this;
    }
}

public class Transaction : IDisposable
{
    readonly Document document;
    FailureHandlingOptions options = new FailureHandlingOptions();
    TransactionStatus status = TransactionStatus.Uninitialized;
    Action undo;
    internal readonly List<FailureMessage> failures = new List<FailureMessage>();

    /// Revit's name for the transaction; the stand-in keeps no undo history that would show it.
    public Transaction(Document document, string name) { this.document = document; }

    public FailureHandlingOptions GetFailureHandlingOptions() => options;
    public void SetFailureHandlingOptions(FailureHandlingOptions options) { this.options = options; }

    public TransactionStatus Start()
    {
        if (document.openTransaction != null)
            throw new InvalidOperationException("The document already has an open transaction.");
        undo = Capture(document);
        failures.Clear();
        document.openTransaction = this;
        return status = TransactionStatus.Started;
    }

    /// Runs the failures preprocessor over the posted failures; its ProceedWithRollBack rolls back.
    public TransactionStatus Commit()
    {
        Ensure();
        // Posted failures reach only the preprocessor here. With none set, or when it answers
        // Continue or ProceedWithCommit, this stub commits whatever was posted, whereas Revit goes
        // on to its own failure handling and can still roll back on unresolved errors.
        var result = failures.Count > 0 ? options.preprocessor?.PreprocessFailures(new FailuresAccessor(failures)) : null;
        if (result == FailureProcessingResult.ProceedWithRollBack)
            return RollBack();
        document.openTransaction = null;
        return status = TransactionStatus.Committed;
    }

    public TransactionStatus RollBack()
    {
        Ensure();
        undo();
        document.openTransaction = null;
        return status = TransactionStatus.RolledBack;
    }

    public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }

    void Ensure()
    {
        if (status != TransactionStatus.Started)
            throw new InvalidOperationException("The transaction has not been started.");
    }

    /// Records what a transaction can change (elements, categories, units, parameters, hidden elements, family
    /// categories, family types' values) as an action that puts it back.
    static Action Capture(Document doc)
    {
        var elements = doc.elements.ToList();
        var categories = doc.categories.ToList();
        var units = doc.units;
        var nextId = doc.nextId;
        var parameters = elements.Select(kv => kv.Value.parameters.ToList()).ToList();
        var hidden = elements.Select(kv => (kv.Value as View)?.hidden.ToList()).ToList();
        var familyCategories = elements.Select(kv => (kv.Value as Family)?.category).ToList();
        var fm = doc.FamilyManager;
        var current = fm?.current;
        var typeValues = fm?.types.Select(t => new Dictionary<string, object>(t.values)).ToList();
        return () =>
        {
            doc.elements.Clear();
            for (int i = 0; i < elements.Count; i++)
            {
                var e = doc.elements[elements[i].Key] = elements[i].Value;
                e.parameters = parameters[i];
                if (e is View v) v.hidden = new HashSet<ElementId>(hidden[i]);
                if (e is Family f) f.category = familyCategories[i];
            }
            doc.categories = categories;
            doc.units = units;
            doc.nextId = nextId;
            if (fm == null)
                return;
            fm.current = current;
            for (int i = 0; i < typeValues.Count; i++)
                fm.types[i].values = typeValues[i];
        };
    }
}

public class FailureDefinitionId : ApiValue<Guid>
{
    public FailureDefinitionId(Guid guid) : base(guid) { }
}

public static class BuiltInFailures
{
    public static class FamilyFailures
    {
        public static FailureDefinitionId CannotMakeTypeCB { get; } = new FailureDefinitionId(new Guid("2c8a1a47-7b5e-4d43-9f3a-2d1e3bd4c0a1"));
    }
}

public class FailureMessage
{
    readonly FailureDefinitionId id;
    public FailureMessage(FailureDefinitionId id) { this.id = id; }
    public FailureDefinitionId GetFailureDefinitionId() => id;
}

public class FailureMessageAccessor : FailureMessage
{
    internal FailureMessageAccessor(FailureMessage message) : base(message.GetFailureDefinitionId()) { }
}

public class FailuresAccessor
{
    readonly List<FailureMessageAccessor> messages;

    internal FailuresAccessor(IEnumerable<FailureMessage> failures) =>
        messages = failures.Select(f => new FailureMessageAccessor(f)).ToList();

    public IList<FailureMessageAccessor> GetFailureMessages() => messages.ToList();

    /// The stand-in attempts no resolution of a failure itself, so none is listed.
    public List<FailureResolutionType> GetAttemptedResolutionTypes(FailureMessageAccessor failure) => new List<FailureResolutionType>();
}
