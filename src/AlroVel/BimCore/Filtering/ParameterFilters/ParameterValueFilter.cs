using System;
using System.Globalization;
using AlroVel.Common.Filtering.Interfaces;

namespace AlroVel.BimCore.Filtering.ParameterFilters
{
    /// <summary>
    /// Lets an element pass when the value its IFilterBy reads from it, as invariant text,
    /// equals the rule's value.
    /// </summary>
    public class ParameterValueFilter<TElement, TParameter> : IFilter<TElement>
    {
        private readonly IFilterBy<TElement, TParameter, object> _filterBy;
        private readonly string _value;

        public ParameterValueFilter(IFilterBy<TElement, TParameter, object> filterBy, string value)
        {
            _filterBy = filterBy;
            _value = value;
        }

        public bool Filter(TElement element)
            => string.Equals(Convert.ToString(_filterBy.GetValue(element), CultureInfo.InvariantCulture), _value);
    }
}
