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

        public static bool IsEmptyValue(object value) { throw new NotImplementedException(); }
        public static IComponent NewComponent(string moniker, ApplicationUser user) { throw new NotImplementedException(); }

        public virtual Result Load() { throw new NotImplementedException(); }
        public virtual Result LoadByKey() { throw new NotImplementedException(); }
        public virtual Result LoadByID() { throw new NotImplementedException(); }
        public virtual Result Add() { throw new NotImplementedException(); }
        public virtual Result Update() { throw new NotImplementedException(); }
        public virtual Result Delete() { throw new NotImplementedException(); }
        public virtual Result Clear() { throw new NotImplementedException(); }
        public virtual Result CopyFrom(IComponent source) { throw new NotImplementedException(); }
        public Result BeginTransaction(string name) { throw new NotImplementedException(); }
        public Result CommitTransaction(string name) { throw new NotImplementedException(); }
        public Result RollBackTransaction(string name) { throw new NotImplementedException(); }
        public object GetProperty(string path) { throw new NotImplementedException(); }
        public Result SetProperty(string path, object value) { throw new NotImplementedException(); }

        /// <summary>The hours of one piece of a charge: the entered hours times the piece's share.</summary>
        public Result CalculateHoursWorked(double hours, double days, double percentageHours, ref double hoursWorked) { throw new NotImplementedException(); }
    }
}
