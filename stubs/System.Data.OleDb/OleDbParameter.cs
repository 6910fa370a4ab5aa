// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbParameter and OleDbParameterCollection only hold name and value: as with Access, the values
// are bound by position (the first parameter to the first placeholder, @name or ?), the names are not used.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbParameter : DbParameter
	{
		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public override DbType DbType { get; set; } = DbType.Object;
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; } = string.Empty;
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = string.Empty;
		public override bool SourceColumnNullMapping { get; set; }
		public override object Value { get; set; }

		public override void ResetDbType()
		{
			DbType = DbType.Object;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value)
		{
			_items.Add(value ?? throw new ArgumentNullException(nameof(value)));
			return value;
		}

		public override int Add(object value)
		{
			Add((OleDbParameter)value);
			return _items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (var v in values) Add(v);
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override object SyncRoot
		{
			get { return ((ICollection)_items).SyncRoot; }
		}

		public override void Clear()
		{
			_items.Clear();
		}

		public override bool Contains(object value)
		{
			return _items.Contains(value as OleDbParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)_items).CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return _items.IndexOf(value as OleDbParameter);
		}

		public override int IndexOf(string parameterName)
		{
			return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value)
		{
			_items.Insert(index, (OleDbParameter)value);
		}

		public override void Remove(object value)
		{
			_items.Remove(value as OleDbParameter);
		}

		public override void RemoveAt(int index)
		{
			_items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}

		protected override DbParameter GetParameter(int index)
		{
			return _items[index];
		}

		/// <summary>
		/// An unknown name gives index -1, so the list throws ArgumentOutOfRangeException here, and
		/// RemoveAt(string) and SetParameter(string) do the same; the OleDb collection throws
		/// IndexOutOfRangeException for an unknown name.
		/// </summary>
		protected override DbParameter GetParameter(string parameterName)
		{
			return _items[IndexOf(parameterName)];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			_items[index] = (OleDbParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			_items[IndexOf(parameterName)] = (OleDbParameter)value;
		}
	}
}
