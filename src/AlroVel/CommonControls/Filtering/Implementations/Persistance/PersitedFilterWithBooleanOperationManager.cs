using System.Collections.Generic;
using System.Linq;
using AlroVel.BimCore.Filtering.ParameterFilters;
using AlroVel.Common.Filtering.Interfaces;

namespace AlroVel.CommonControls.Filtering.Implementations.Persistance
{
    public static class PersitedFilterWithBooleanOperationManager<TElement, TParameter>
    {
        /// <summary>
        /// The filter for the persisted rule, or null when no available filter has its name.
        /// </summary>
        public static ParameterValueFilter<TElement, TParameter> ConvertToParameterValueFilter(
            List<IFilterBy<TElement, TParameter, object>> availableFilters,
            PersistedFilterRule persistedRule)
        {
            var filterBy = availableFilters.FirstOrDefault(f => f.Name == persistedRule.FilterName);
            return filterBy is null ? null : new ParameterValueFilter<TElement, TParameter>(filterBy, persistedRule.Value);
        }
    }
}
