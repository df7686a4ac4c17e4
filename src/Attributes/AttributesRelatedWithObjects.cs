/*
 * Declares attribute classes that attach metadata to types and properties: a caching flag, a
 * database column name, a table name, a bare object-reference marker, a primary-key generator
 * name, and a display caption with sort order and visibility. Each value is fixed by the
 * constructor and exposed read-only, except PropertyCaption.PropertyName and Visible, which also
 * have setters. No logic runs here; the attributes only carry values for code that reads them
 * through reflection.
 */
using System;

namespace Core.Attributes {
    public class CacheObject : Attribute 
    {
        private bool m_cache;

        public bool Cache
        {
            get { return m_cache; }
        }

        public CacheObject(bool cahce) 
        {
            m_cache = cahce;
        }
    }

    public class DBColumnReference : Attribute
    {
        private string m_column;

        public string ColumnName
        {
            get { return m_column; }
        }

        public DBColumnReference(string column)
        {
            m_column = column;
        }
    }

    public class DbTable : Attribute
    {
        private string m_table;

        public string Table
        {
            get { return m_table; }
        }

        public DbTable(string table)
        {
            m_table = table;
        }
    }

    /// <summary>
    /// Carries no data; only its presence on a member matters.
    /// </summary>
    public class ObjectReference : Attribute
    {
        public ObjectReference() 
        {
        
        }
    }

    public class PrimaryKey : Attribute
    {
        private string m_generatorName;

        public string GeneratorName
        {
            get { return m_generatorName; }
        }

        public PrimaryKey(string generatorName)
        {
            m_generatorName = generatorName;
        }
    }

    public class PropertyCaption : Attribute
    {
        private string m_caption;
        /// <summary>
        /// Defaults apply when a constructor leaves them out: PropertyCaption("Name") yields
        /// SortValue 10 and Visible true, while PropertyCaption("Name", 5) keeps Visible true.
        /// </summary>
        private int m_sortValue = 10;
        private string m_propertyName;
        private bool m_visible = true;

        public string Caption
        {
            get { return m_caption; }
        }

        public int SortValue
        {
            get { return m_sortValue; }
        }

        /// <summary>
        /// No constructor sets this; it is filled only through the setter, for example as a named
        /// argument where the attribute is applied.
        /// </summary>
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public PropertyCaption(string caption)
        {
            m_caption = caption;
        }

        public PropertyCaption(string caption, bool visible)
        {
            m_caption = caption;
            m_visible = visible;
        }

        public PropertyCaption(string caption, int sortValue)
        {
            m_caption = caption;
            m_sortValue = sortValue;
        }

        public PropertyCaption(string caption, int sortValue, bool visible)
        {
            m_caption = caption;
            m_sortValue = sortValue;
            m_visible = visible;
        }

        /// <summary>
        /// Returns the caption, so the attribute prints as its display text.
        /// </summary>
        public override string ToString()
        {
            return m_caption;
        }
    }
}
