using System;
using System.Collections.ObjectModel;

namespace Bralerio.Shared
{
    /// <summary>
    /// A named value handed to a data-access call.
    /// </summary>
    public class DBParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DBParameter" /> class.
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="value">Value of the parameter.</param>
        public DBParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// The parameters of a data-access call, looked up by name regardless of case; the indexer
    /// throws KeyNotFoundException for a name that was not added.
    /// </summary>
    public class DBParameters : KeyedCollection<string, DBParameter>
    {
        public DBParameters()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Adds a parameter with the given name and value.
        /// </summary>
        public void Add(string name, object value)
        {
            Add(new DBParameter(name, value));
        }

        protected override string GetKeyForItem(DBParameter item)
        {
            return item.Name;
        }
    }
}
