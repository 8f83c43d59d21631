/*
 * Turns a saved, possibly nested filter set into one composite filter. Each level gets a
 * composition built from its boolean operation, filled with the converted rules of that level and
 * then with the nested sets, each built by a recursive call. Any exception makes that level return
 * an EmptyFilter.
 */
using System;
using System.Collections.Generic;
using AlroVel.BimCore.Filtering.ParameterFilters;
using AlroVel.CommonControls.Filtering.Implementations.Persistance;
using AlroVel.Common.Filtering.Implementations;
using AlroVel.Common.Filtering.Interfaces;

namespace AlroVel.CommonControls.Filtering.Implementations.RecursiveFilter.Model
{
    public static class RecursiveFilteringRulesConverterToFilter<TElement, TParameter>
    {
        public static IFilter<TElement> ConstructRecursiveFilter(RecursiveFilterSetModel model,
            List<IFilterBy<TElement, TParameter, object>> availableFilters,
            ICompositionFilter<TElement> filterComposition = null)
        {
            try
            {
                filterComposition = new CompositionElementFilterFactory<TElement>().Construct(model.BooleanOperation);

                foreach (var persistedRule in model.Filters)
                {
                    ParameterValueFilter<TElement, TParameter> filter =
                        PersitedFilterWithBooleanOperationManager<TElement, TParameter>.
                        ConvertToParameterValueFilter(availableFilters, persistedRule);
                    // Rules for which conversion returns null are left out, so the rest of the set
                    // still applies.
                    if (filter is not null)
                    {
                        filterComposition.Filters.Add(filter);
                    }
                }

                // A null RecursiveSets marks a set that holds only rules.
                if (model.RecursiveSets is not null)
                {
                    foreach (var filterSet in model.RecursiveSets)
                    {
                        // Each nested set catches its own exceptions, so a failure inside it adds
                        // an EmptyFilter child instead of discarding this whole level.
                        filterComposition.Filters.Add(ConstructRecursiveFilter(filterSet, availableFilters, filterComposition));
                    }
                }
            }
            catch (Exception)
            {
                // A failure at this level, in the factory or in a rule conversion, replaces this
                // set and all its nested sets.
                return new EmptyFilter<TElement>();
            }

            return filterComposition;
        }
    }
}
