// Stand-in for the platform's business component layer: the component contract, the keyed list
// an applet keeps its components in, and the base class of components stored in the database.
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core.Security;

namespace Welririx.Core.Business
{
    public interface IComponent
    {
        string Moniker { get; }
        ApplicationUser User { get; set; }
        Result Load();
        Result LoadByKey();
        Result LoadByID();
        Result Add();
        Result Update();
        Result Delete();
        Result Clear();
        Result CopyFrom(IComponent source);
        Result BeginTransaction(string name);
        Result CommitTransaction(string name);
        Result RollBackTransaction(string name);
        object GetProperty(string path);
        Result SetProperty(string path, object value);
    }

    /// <summary>Components of an applet, each under a key.</summary>
    public class ComponentList : IEnumerable<IComponent>
    {
        private readonly List<KeyValuePair<string, IComponent>> m_Items = new List<KeyValuePair<string, IComponent>>();

        public Result Add(IComponent component, string key)
        {
            m_Items.RemoveAll(x => x.Key == key);
            m_Items.Add(new KeyValuePair<string, IComponent>(key, component));
            return Result.Success;
        }

        public IComponent GetByID(string key)
        {
            foreach (KeyValuePair<string, IComponent> item in m_Items)
                if (item.Key == key) return item.Value;
            return null;
        }

        public Result Clear()
        {
            m_Items.Clear();
            return Result.Success;
        }

        public IEnumerator<IComponent> GetEnumerator()
        {
            foreach (KeyValuePair<string, IComponent> item in m_Items) yield return item.Value;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Welririx.Core.Business
{
    using System.Collections.Concurrent;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using Welririx.Core.Data;

    /// <summary>
    /// Base of the components stored in the database. The table is named as the class. Its
    /// columns are the public read/write properties of simple type (int, double, string, DateTime,
    /// bool) whose column exists in the table. A public property whose type is a Component is a
    /// nested part, stored in column "&lt;Name&gt;Key" (or "&lt;Name&gt;" when the name already
    /// ends with Key) as the part's key; the part is resolved from its ID (code) when the record is
    /// saved, and loaded by key when the record is loaded.
    /// </summary>
    [Serializable]
    public abstract class Component : IComponent
    {
        public virtual string Moniker { get { return GetType().FullName; } }
        [NonSerialized] private ApplicationUser m_User;
        public ApplicationUser User { get { return m_User; } set { m_User = value; } }

        /// <summary>The table the component is stored in.</summary>
        protected virtual string TableName { get { return GetType().Name; } }
        /// <summary>The property (and column) that holds the primary key.</summary>
        protected abstract string KeyProperty { get; }
        /// <summary>The property LoadByID looks the record up by; null when there is none.</summary>
        protected virtual string IDProperty { get { return "Code"; } }

        private static readonly Type[] s_SimpleTypes = { typeof(int), typeof(double), typeof(string), typeof(DateTime), typeof(bool) };
        private static readonly ConcurrentDictionary<string, Type> s_Types = new ConcurrentDictionary<string, Type>();
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> s_Simple = new ConcurrentDictionary<Type, PropertyInfo[]>();
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> s_Parts = new ConcurrentDictionary<Type, PropertyInfo[]>();

        /// <summary>The provider the component reads and writes through.</summary>
        protected SqliteProvider Provider
        {
            get { return (m_User != null ? m_User.GetProvider() as SqliteProvider : null) ?? SqliteProvider.Shared; }
        }

        #region Static helpers

        /// <summary>True for null, DBNull, blank text, a zero number, the year-1 date and false.</summary>
        public static bool IsEmptyValue(object value)
        {
            if (value == null || value is DBNull) return true;
            if (value is string) return ((string)value).Trim().Length == 0;
            if (value is DateTime) return ((DateTime)value).Year <= 1;
            if (value is bool) return !(bool)value;
            if (value is int || value is long || value is short || value is byte || value is sbyte
                || value is uint || value is ulong || value is ushort || value is double || value is float || value is decimal)
                return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) == 0;
            return false;
        }

        /// <summary>Creates the component whose full type name is the moniker; null when unknown.</summary>
        public static IComponent NewComponent(string moniker, ApplicationUser user)
        {
            if (string.IsNullOrEmpty(moniker)) return null;
            Type t = s_Types.GetOrAdd(moniker, m =>
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type found = a.GetType(m, false);
                    if (found != null && !found.IsAbstract && typeof(IComponent).IsAssignableFrom(found)) return found;
                }
                return null;
            });
            if (t == null)
            {
                Type dummy;
                s_Types.TryRemove(moniker, out dummy);
                return null;
            }
            IComponent c = Activator.CreateInstance(t) as IComponent;
            if (c != null) c.User = user;
            return c;
        }

        /// <summary>The public property of a type by name, the most derived one when hidden.</summary>
        private static PropertyInfo FindProperty(Type t, string name)
        {
            PropertyInfo best = null;
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0) continue;
                if (!string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) continue;
                bool exact = p.Name == name;
                if (best == null || (exact && best.Name != name)
                    || (exact == (best.Name == name) && best.DeclaringType.IsAssignableFrom(p.DeclaringType)))
                    best = p;
            }
            return best;
        }

        private static PropertyInfo[] Distinct(IEnumerable<PropertyInfo> props)
        {
            Dictionary<string, PropertyInfo> d = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in props)
            {
                PropertyInfo old;
                if (!d.TryGetValue(p.Name, out old) || old.DeclaringType.IsAssignableFrom(p.DeclaringType)) d[p.Name] = p;
            }
            return d.Values.ToArray();
        }

        /// <summary>Public read/write properties of simple type.</summary>
        private static PropertyInfo[] SimpleProperties(Type t)
        {
            return s_Simple.GetOrAdd(t, x => Distinct(x.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
                p.GetIndexParameters().Length == 0 && p.CanRead && p.CanWrite && p.GetSetMethod() != null
                && p.DeclaringType != typeof(Component) && Array.IndexOf(s_SimpleTypes, p.PropertyType) >= 0)));
        }

        /// <summary>Public properties that hold a nested component.</summary>
        private static PropertyInfo[] PartProperties(Type t)
        {
            return s_Parts.GetOrAdd(t, x => Distinct(x.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
                p.GetIndexParameters().Length == 0 && p.CanRead && p.DeclaringType != typeof(Component)
                && (typeof(Component).IsAssignableFrom(p.PropertyType)
                    || (p.PropertyType.IsInterface && typeof(IComponent).IsAssignableFrom(p.PropertyType))))));
        }

        private static object EmptyValue(Type t)
        {
            if (t == typeof(string)) return NullDefault.StringDefault;
            if (t == typeof(DateTime)) return NullDefault.DateTimeDefault;
            return Activator.CreateInstance(t);
        }

        #endregion

        #region Table mapping

        private Dictionary<string, string> Columns() { return Provider.GetColumns(TableName); }

        /// <summary>The properties stored in columns, with their column names.</summary>
        private List<KeyValuePair<PropertyInfo, string>> ColumnProperties()
        {
            Dictionary<string, string> cols = Columns();
            List<KeyValuePair<PropertyInfo, string>> list = new List<KeyValuePair<PropertyInfo, string>>();
            foreach (PropertyInfo p in SimpleProperties(GetType()))
            {
                string c;
                if (cols.TryGetValue(p.Name, out c)) list.Add(new KeyValuePair<PropertyInfo, string>(p, c));
            }
            return list;
        }

        /// <summary>The parts stored in key columns, with their column names.</summary>
        private List<KeyValuePair<Component, string>> StoredParts()
        {
            Dictionary<string, string> cols = Columns();
            List<KeyValuePair<Component, string>> list = new List<KeyValuePair<Component, string>>();
            foreach (PropertyInfo p in PartProperties(GetType()))
            {
                Component part = p.GetValue(this, null) as Component;
                if (part == null) continue;
                string c;
                string name = p.Name.EndsWith("Key") ? p.Name : p.Name + "Key";
                if (cols.TryGetValue(name, out c) || cols.TryGetValue(p.Name, out c))
                    list.Add(new KeyValuePair<Component, string>(part, c));
            }
            return list;
        }

        private int GetKey()
        {
            PropertyInfo p = FindProperty(GetType(), KeyProperty);
            return p == null ? 0 : Converter.CastToInt(p.GetValue(this, null));
        }

        private void SetKey(int key)
        {
            PropertyInfo p = FindProperty(GetType(), KeyProperty);
            if (p != null && p.CanWrite) p.SetValue(this, Converter.ConvertTo(key, p.PropertyType), null);
        }

        private string KeyColumn()
        {
            string c;
            return Columns().TryGetValue(KeyProperty, out c) ? c : KeyProperty;
        }

        /// <summary>Reads the first row matching column = value into the component and loads its parts.</summary>
        private Result LoadWhere(string column, object value)
        {
            Result r = Result.Success;
            if (Columns().Count == 0) return Result.Error("No table " + TableName + " for " + GetType().Name);
            Dictionary<string, object> row;
            try
            {
                row = Provider.Run(cmd =>
                {
                    cmd.CommandText = "SELECT * FROM " + SqliteProvider.Quote(TableName) + " WHERE " + SqliteProvider.Quote(column) + " = @v LIMIT 1";
                    SqliteProvider.AddParameter(cmd, "@v", value);
                    using (IDataReader rd = cmd.ExecuteReader())
                    {
                        if (!rd.Read()) return null;
                        Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < rd.FieldCount; i++) d[rd.GetName(i)] = SqliteProvider.ReadValue(rd, i);
                        return d;
                    }
                });
            }
            catch (Exception ex)
            {
                return Result.Error("Unable to load " + GetType().Name + ": " + ex.Message);
            }
            if (row == null) return Result.NoDataFound;
            foreach (KeyValuePair<PropertyInfo, string> cp in ColumnProperties())
                cp.Key.SetValue(this, Converter.ConvertTo(row[cp.Value], cp.Key.PropertyType), null);
            foreach (KeyValuePair<Component, string> part in StoredParts())
            {
                int key = Converter.CastToInt(row[part.Value]);
                if (key == 0)
                {
                    part.Key.Clear();
                    continue;
                }
                part.Key.SetKey(key);
                Result pr = part.Key.LoadByKey();
                if (!pr.IsSuccess) r += pr;
            }
            return r;
        }

        /// <summary>Looks each part up by its ID; an empty ID leaves the part empty (key 0, saved
        /// as NULL); an unknown ID is an error.</summary>
        private Result ResolveParts()
        {
            foreach (KeyValuePair<Component, string> part in StoredParts())
            {
                Component c = part.Key;
                if (string.IsNullOrEmpty(c.IDProperty)) continue;
                object id = c.GetProperty(c.IDProperty);
                if (IsEmptyValue(id))
                {
                    c.SetKey(0);
                    continue;
                }
                Result pr = c.LoadByID();
                if (!pr.IsSuccess || pr.IsNoDataFound)
                    return Result.Error("Unknown " + c.GetType().Name + " '" + Converter.CastToString(id) + "'");
            }
            return Result.Success;
        }

        /// <summary>The columns and values to write: the column properties and the part keys.</summary>
        private List<KeyValuePair<string, object>> ValuesToWrite(bool withKey)
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
            foreach (KeyValuePair<PropertyInfo, string> cp in ColumnProperties())
            {
                if (!withKey && string.Equals(cp.Key.Name, KeyProperty, StringComparison.OrdinalIgnoreCase)) continue;
                list.Add(new KeyValuePair<string, object>(cp.Value, cp.Key.GetValue(this, null)));
            }
            foreach (KeyValuePair<Component, string> part in StoredParts())
            {
                int key = part.Key.GetKey();
                list.Add(new KeyValuePair<string, object>(part.Value, key == 0 ? (object)DBNull.Value : key));
            }
            return list;
        }

        #endregion

        #region IComponent

        public virtual Result Load() { return LoadByKey(); }

        /// <summary>Loads the record of the key property; key 0 or no row gives NoDataFound.</summary>
        public virtual Result LoadByKey()
        {
            int key = GetKey();
            if (key == 0) return Result.NoDataFound;
            return LoadWhere(KeyColumn(), key);
        }

        /// <summary>Loads the record whose ID column holds the ID property's value.</summary>
        public virtual Result LoadByID()
        {
            if (string.IsNullOrEmpty(IDProperty)) return Result.Error(GetType().Name + " has no ID to load by");
            object id = GetProperty(IDProperty);
            if (IsEmptyValue(id)) return Result.NoDataFound;
            string c;
            if (!Columns().TryGetValue(IDProperty, out c)) return Result.Error("No column " + IDProperty + " in " + TableName);
            return LoadWhere(c, id);
        }

        /// <summary>Resolves the parts, inserts the record and takes its new key.</summary>
        public virtual Result Add()
        {
            Result r = ResolveParts();
            if (!r.IsSuccess) return r;
            if (Columns().Count == 0) return Result.Error("No table " + TableName + " for " + GetType().Name);
            List<KeyValuePair<string, object>> values = ValuesToWrite(GetKey() != 0);
            try
            {
                long key = Provider.Run(cmd =>
                {
                    List<string> names = new List<string>();
                    List<string> pars = new List<string>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        names.Add(SqliteProvider.Quote(values[i].Key));
                        pars.Add("@p" + i);
                        SqliteProvider.AddParameter(cmd, "@p" + i, values[i].Value);
                    }
                    cmd.CommandText = names.Count == 0
                        ? "INSERT INTO " + SqliteProvider.Quote(TableName) + " DEFAULT VALUES"
                        : "INSERT INTO " + SqliteProvider.Quote(TableName) + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", pars.ToArray()) + ")";
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT last_insert_rowid()";
                    return Convert.ToInt64(cmd.ExecuteScalar());
                });
                SetKey((int)key);
            }
            catch (Exception ex)
            {
                r = Result.Error("Unable to add " + GetType().Name + ": " + ex.Message);
            }
            return r;
        }

        /// <summary>Resolves the parts and updates the record of the key.</summary>
        public virtual Result Update()
        {
            Result r = ResolveParts();
            if (!r.IsSuccess) return r;
            int key = GetKey();
            if (key == 0) return Result.NoDataFound;
            List<KeyValuePair<string, object>> values = ValuesToWrite(false);
            if (values.Count == 0) return r;
            try
            {
                int n = Provider.Run(cmd =>
                {
                    List<string> sets = new List<string>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        sets.Add(SqliteProvider.Quote(values[i].Key) + " = @p" + i);
                        SqliteProvider.AddParameter(cmd, "@p" + i, values[i].Value);
                    }
                    SqliteProvider.AddParameter(cmd, "@key", key);
                    cmd.CommandText = "UPDATE " + SqliteProvider.Quote(TableName) + " SET " + string.Join(", ", sets.ToArray())
                        + " WHERE " + SqliteProvider.Quote(KeyColumn()) + " = @key";
                    return cmd.ExecuteNonQuery();
                });
                if (n == 0) r = Result.NoDataFound;
            }
            catch (Exception ex)
            {
                r = Result.Error("Unable to update " + GetType().Name + ": " + ex.Message);
            }
            return r;
        }

        /// <summary>Deletes the record of the key.</summary>
        public virtual Result Delete()
        {
            Result r = Result.Success;
            int key = GetKey();
            if (key == 0) return Result.NoDataFound;
            try
            {
                int n = Provider.Run(cmd =>
                {
                    SqliteProvider.AddParameter(cmd, "@key", key);
                    cmd.CommandText = "DELETE FROM " + SqliteProvider.Quote(TableName) + " WHERE " + SqliteProvider.Quote(KeyColumn()) + " = @key";
                    return cmd.ExecuteNonQuery();
                });
                if (n == 0) r = Result.NoDataFound;
            }
            catch (Exception ex)
            {
                r = Result.Error("Unable to delete " + GetType().Name + ": " + ex.Message);
            }
            return r;
        }

        /// <summary>Sets every simple property to its empty value and clears every part.</summary>
        public virtual Result Clear()
        {
            foreach (PropertyInfo p in SimpleProperties(GetType()))
                p.SetValue(this, EmptyValue(p.PropertyType), null);
            foreach (PropertyInfo p in PartProperties(GetType()))
            {
                Component part = p.GetValue(this, null) as Component;
                if (part != null && !ReferenceEquals(part, this)) part.Clear();
            }
            return Result.Success;
        }

        /// <summary>Copies the values and the parts' values of the source; the key is reset to 0.</summary>
        public virtual Result CopyFrom(IComponent source)
        {
            Component c = source as Component;
            if (c == null) return Result.Error("Nothing to copy from");
            CopyValues(c);
            SetKey(0);
            return Result.Success;
        }

        private void CopyValues(Component source)
        {
            if (ReferenceEquals(source, this)) return;
            Type st = source.GetType();
            foreach (PropertyInfo p in SimpleProperties(GetType()))
            {
                PropertyInfo sp = FindProperty(st, p.Name);
                if (sp != null && sp.CanRead && sp.PropertyType == p.PropertyType)
                    p.SetValue(this, sp.GetValue(source, null), null);
            }
            foreach (PropertyInfo p in PartProperties(GetType()))
            {
                Component mine = p.GetValue(this, null) as Component;
                PropertyInfo sp = FindProperty(st, p.Name);
                Component theirs = sp == null ? null : sp.GetValue(source, null) as Component;
                if (mine != null && theirs != null && !ReferenceEquals(mine, this)) mine.CopyValues(theirs);
            }
        }

        public Result BeginTransaction(string name) { return Provider.BeginTransaction(name); }
        public Result CommitTransaction(string name) { return Provider.CommitTransaction(name); }
        public Result RollBackTransaction(string name) { return Provider.RollBackTransaction(name); }

        /// <summary>The value at a dotted path through the parts ("Employee.EmployeeID"); null when unknown.</summary>
        public object GetProperty(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            object o = this;
            foreach (string seg in path.Split('.'))
            {
                if (o == null) return null;
                PropertyInfo p = FindProperty(o.GetType(), seg);
                if (p == null || !p.CanRead) return null;
                o = p.GetValue(o, null);
            }
            return o;
        }

        /// <summary>Sets the value at a dotted path, converted to the property's type.</summary>
        public Result SetProperty(string path, object value)
        {
            if (string.IsNullOrEmpty(path)) return Result.Error("No property named");
            string[] segs = path.Split('.');
            object o = this;
            for (int i = 0; i < segs.Length - 1; i++)
            {
                PropertyInfo step = o == null ? null : FindProperty(o.GetType(), segs[i]);
                if (step == null) return Result.Error("Unknown property '" + path + "' of " + GetType().Name);
                o = step.GetValue(o, null);
            }
            PropertyInfo p = o == null ? null : FindProperty(o.GetType(), segs[segs.Length - 1]);
            if (p == null || !p.CanWrite || p.GetSetMethod() == null)
                return Result.Error("Unknown property '" + path + "' of " + GetType().Name);
            try
            {
                object v = (value != null && p.PropertyType.IsInstanceOfType(value)) ? value : Converter.ConvertTo(value, p.PropertyType);
                p.SetValue(o, v, null);
            }
            catch (Exception ex)
            {
                return Result.Error("Unable to set '" + path + "': " + ex.Message);
            }
            return Result.Success;
        }

        #endregion

        /// <summary>The hours of one piece of a charge: the entered hours times the piece's share.</summary>
        public Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked)
        {
            hoursWorked = hours * percentageHours;
            return Result.Success;
        }
    }
}
