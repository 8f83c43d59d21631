// Stand-in for the Revit API (Autodesk.Revit.DB): transactions with roll back, and failure processing.
namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }
    public enum FailureProcessingResult { Continue, ProceedWithCommit, WaitForUserInput, ProceedWithRollBack }
    public enum FailureResolutionType { Invalid, Default, DeleteElements, FixElements, SetValue }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public class FailureHandlingOptions
    {
        internal IFailuresPreprocessor preprocessor;
        public IFailuresPreprocessor GetFailuresPreprocessor() => preprocessor;
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor failuresPreprocessor) { preprocessor = failuresPreprocessor; return this; }
    }

    public class Transaction : IDisposable
    {
        readonly Document document;
        FailureHandlingOptions options = new FailureHandlingOptions();
        TransactionStatus status = TransactionStatus.Uninitialized;
        List<Action> undo;
        internal readonly List<FailureMessage> failures = new List<FailureMessage>();

        public Transaction(Document document) : this(document, "") { }
        public Transaction(Document document, string name) { this.document = document; Name = name; }

        public string Name { get; }
        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public FailureHandlingOptions GetFailureHandlingOptions() => options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { this.options = options; }

        public TransactionStatus Start()
        {
            if (document.openTransaction != null)
                throw new InvalidOperationException("The document already has an open transaction.");
            if (status == TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has already been started.");
            undo = Capture(document);
            failures.Clear();
            document.openTransaction = this;
            return status = TransactionStatus.Started;
        }

        /// Runs the failures preprocessor over the posted failures; its ProceedWithRollBack rolls back.
        public TransactionStatus Commit()
        {
            Ensure();
            var pre = options.preprocessor;
            if (failures.Count > 0 && pre != null
                && pre.PreprocessFailures(new FailuresAccessor(Name, failures)) == FailureProcessingResult.ProceedWithRollBack)
                return RollBack();
            document.openTransaction = null;
            document.IsModified = true;
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            Ensure();
            foreach (var restore in undo)
                restore();
            document.openTransaction = null;
            return status = TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started)
                RollBack();
        }

        void Ensure()
        {
            if (status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
        }

        /// Records the document's state as actions that put it back.
        static List<Action> Capture(Document doc)
        {
            var undo = new List<Action>();
            var elements = doc.elements.ToList();
            var categories = doc.categories.ToList();
            var units = doc.units;
            var nextId = doc.nextId;
            undo.Add(() =>
            {
                doc.elements.Clear();
                foreach (var kv in elements) doc.elements[kv.Key] = kv.Value;
                doc.categories = categories;
                doc.units = units;
                doc.nextId = nextId;
            });
            foreach (var e in doc.elements.Values)
            {
                var name = e.name;
                var parameters = e.parameters.ToList();
                var values = parameters.Select(p => p.value).ToList();
                var hidden = (e as View)?.hidden.ToList();
                var category = (e as Family)?.category;
                undo.Add(() =>
                {
                    e.name = name;
                    e.parameters = parameters;
                    for (int i = 0; i < parameters.Count; i++) parameters[i].value = values[i];
                    if (e is View v) v.hidden = new HashSet<ElementId>(hidden);
                    if (e is Family f) f.category = category;
                });
            }
            var fm = doc.FamilyManager;
            if (fm != null)
            {
                var types = fm.types.ToList();
                var typeValues = types.Select(t => (t, t.Name, new Dictionary<string, object>(t.values))).ToList();
                var parameters = fm.parameters.ToList();
                var current = fm.current;
                undo.Add(() =>
                {
                    fm.types = types;
                    fm.parameters = parameters;
                    fm.current = current;
                    foreach (var (t, n, v) in typeValues) { t.Name = n; t.values = v; }
                });
            }
            return undo;
        }
    }

    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        internal FailureDefinitionId(string guid, string description) : this(new Guid(guid)) { Description = description; }
        public Guid Guid { get; }
        internal string Description { get; } = "";
        public bool Equals(FailureDefinitionId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) => !(a == b);
    }

    public static class BuiltInFailures
    {
        public static class FamilyFailures
        {
            public static FailureDefinitionId CannotMakeTypeCB { get; } =
                new FailureDefinitionId("2c8a1a47-7b5e-4d43-9f3a-2d1e3bd4c0a1", "Cannot make type.");
        }
    }

    public class FailureMessage
    {
        readonly FailureDefinitionId id;
        public FailureMessage(FailureDefinitionId id) { this.id = id; }
        public FailureDefinitionId GetFailureDefinitionId() => id;
        public string GetDescriptionText() => id.Description;
    }

    public class FailureMessageAccessor
    {
        readonly FailureMessage message;
        internal readonly List<FailureResolutionType> attempted = new List<FailureResolutionType>();
        internal FailureMessageAccessor(FailureMessage message) { this.message = message; }
        public FailureDefinitionId GetFailureDefinitionId() => message.GetFailureDefinitionId();
        public string GetDescriptionText() => message.GetDescriptionText();
    }

    public class FailuresAccessor
    {
        readonly string transactionName;
        readonly List<FailureMessageAccessor> messages;

        internal FailuresAccessor(string transactionName, IEnumerable<FailureMessage> failures)
        {
            this.transactionName = transactionName;
            messages = failures.Select(f => new FailureMessageAccessor(f)).ToList();
        }

        public IList<FailureMessageAccessor> GetFailureMessages() => messages.ToList();
        public string GetTransactionName() => transactionName;

        /// The resolutions tried on the message so far (the stand-in resolves none itself).
        public List<FailureResolutionType> GetAttemptedResolutionTypes(FailureMessageAccessor failure) => failure.attempted.ToList();
    }
}
