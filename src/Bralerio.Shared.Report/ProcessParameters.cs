using System;
using System.Collections.ObjectModel;

namespace Bralerio.Shared.Report
{
    /// <summary>
    /// A named value handed to a report or data query.
    /// </summary>
    public class ProcessParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessParameter" /> class.
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="value">Value of the parameter.</param>
        public ProcessParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// The parameters of a report or data query, looked up by name regardless of case.
    /// </summary>
    public class ProcessParameters : KeyedCollection<string, ProcessParameter>
    {
        public ProcessParameters()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Returns the parameter of that name; throws KeyNotFoundException when none was added.
        /// </summary>
        public ProcessParameter Item(string name)
        {
            return this[name];
        }

        protected override string GetKeyForItem(ProcessParameter item)
        {
            return item.Name;
        }
    }
}
