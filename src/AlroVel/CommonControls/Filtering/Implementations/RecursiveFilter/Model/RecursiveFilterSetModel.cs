using System.Collections.Generic;
using AlroVel.Common.Filtering.Model;
using AlroVel.CommonControls.Filtering.Implementations.Persistance;

namespace AlroVel.CommonControls.Filtering.Implementations.RecursiveFilter.Model
{
    /// <summary>
    /// One level of saved rules: its rules and sub-sets are combined with BooleanOperation.
    /// </summary>
    public class RecursiveFilterSetModel
    {
        public FilterBooleanOperation BooleanOperation { get; set; }
        public List<PersistedFilterRule> Filters { get; set; } = new List<PersistedFilterRule>();
        public List<RecursiveFilterSetModel> RecursiveSets { get; set; } = new List<RecursiveFilterSetModel>();
    }
}
