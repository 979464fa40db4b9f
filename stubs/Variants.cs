// Stand-in for the job runtime library that the job was built against: the values that a job's
// variables hold, with only the members that src/ uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WinAutomation.Shared.Runtime.Variants
{
	public abstract class Variant
	{
		// The steps hand it values that are variants already.
		public static Variant CreateVariant(object value)
		{
			return (Variant)value;
		}

		public virtual Variant this[Variant index]
		{
			get { throw new InvalidOperationException(GetType().Name + " has no items."); }
		}

		public virtual IEnumerator GetEnumerator()
		{
			throw new InvalidOperationException(GetType().Name + " has no items.");
		}

		public virtual Variant GetProperty(string name)
		{
			throw new InvalidOperationException(GetType().Name + " has no property " + name + ".");
		}

		// Numbers add; anything else joins as text.
		public static Variant operator +(Variant left, Variant right)
		{
			if (left is NumericVariant && right is NumericVariant)
				return new NumericVariant(((NumericVariant)left).Value + ((NumericVariant)right).Value);
			return new TextVariant((string)left + (string)right);
		}

		public static explicit operator string(Variant value)
		{
			return value.ToString();
		}
	}

	public class TextVariant : Variant
	{
		readonly string _Text;

		public TextVariant() : this("") { }

		public TextVariant(string text)
		{
			_Text = text;
		}

		public override string ToString()
		{
			return _Text;
		}
	}

	public class NumericVariant : Variant
	{
		public decimal Value { get; private set; }

		public NumericVariant() : this(0) { }

		public NumericVariant(decimal value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}

	// As text, its full path.
	public class FileVariant : Variant
	{
		readonly string _FullName;

		public FileVariant() : this("") { }

		public FileVariant(string path)
		{
			_FullName = path.Length == 0 ? "" : Path.GetFullPath(path);
		}

		public override Variant GetProperty(string name)
		{
			switch (name)
			{
				case "Size": return new NumericVariant(new FileInfo(_FullName).Length);
				case "Directory": return new TextVariant(Path.GetDirectoryName(_FullName));
				case "NameWithoutExtension": return new TextVariant(Path.GetFileNameWithoutExtension(_FullName));
				case "FullName": return new TextVariant(_FullName);
				default: return base.GetProperty(name);
			}
		}

		public override string ToString()
		{
			return _FullName;
		}
	}

	public abstract class ListVariant : Variant
	{
		protected readonly List<Variant> Items = new List<Variant>();

		public int Count { get { return Items.Count; } }

		public virtual void Add(Variant item)
		{
			Items.Add(item);
		}

		public void Reverse()
		{
			Items.Reverse();
		}

		public override Variant this[Variant index]
		{
			get { return Items[(int)((NumericVariant)index).Value]; }
		}

		public override IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		public override Variant GetProperty(string name)
		{
			return name == "Count" ? new NumericVariant(Count) : base.GetProperty(name);
		}

		// As text, its items' texts, one a line.
		public override string ToString()
		{
			return string.Join(Environment.NewLine, Items);
		}
	}

	// An item of another kind is made into a T from its text, so a file's full name added to a
	// list of files acts as that file.
	public class ListVariant<T> : ListVariant where T : Variant
	{
		public override void Add(Variant item)
		{
			base.Add(item is T ? item : (Variant)Activator.CreateInstance(typeof(T), (string)item));
		}
	}
}
