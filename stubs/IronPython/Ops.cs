// Stands in for the IronPython 1.x runtime: the operations that compiled module code calls, with
// Python 2's semantics, over .NET reflection. Only what src/main.cs calls is here.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using IronPython.Compiler;
using IronPython.Runtime.Calls;

namespace IronPython.Runtime.Operations {
	public static class Ops {
		[ThreadStatic]
		static Exception handledException;

		/// <summary>
		/// Makes the module's PythonModule, hands it to the compiled module's hidden field and binds
		/// __name__.
		/// </summary>
		public static PythonModule InitializeModule(CompiledModule compiled, string name, string[] argv) {
			PythonModule module = new PythonModule(compiled);
			foreach (FieldInfo field in compiled.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)) {
				if (field.IsDefined(typeof(PythonHiddenFieldAttribute), false) && field.FieldType == typeof(PythonModule)) {
					field.SetValue(null, module);
				}
			}
			compiled.TrySetExtraValue(SymbolTable.StringToId("__name__"), name);
			return module;
		}

		public static int ExecuteCompiled(InitializeModule initialize) {
			initialize();
			return 0;
		}

		public static object Import(PythonModule module, string name) {
			if (name == "clr") {
				return new ClrModule();
			}
			throw new ArgumentException("No module named " + name);
		}

		/// <summary>
		/// from namespace import *: binds each public type of the namespace, in the assemblies
		/// loaded so far, as a module global.
		/// </summary>
		public static void ImportStar(PythonModule module, string ns) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)) {
				foreach (Type type in assembly.GetExportedTypes()) {
					if (type.Namespace == ns && !type.IsNested) {
						module.Module.TrySetExtraValue(SymbolTable.StringToId(type.Name), type);
					}
				}
			}
		}

		public static object CheckInitializedOrBuiltin(object value, PythonModule module, string name) {
			if (value != null) {
				return value;
			}
			MethodInfo[] builtin = typeof(Builtin).GetMethods().Where(m => m.Name == name).ToArray();
			if (builtin.Length == 0) {
				throw new MissingMemberException("name '" + name + "' is not defined");
			}
			return new BoundMethod(null, builtin);
		}

		/// <summary>
		/// Calls a Python function, a bound .NET method or a .NET type (its constructor), choosing
		/// among overloads the one that takes the arguments with the fewest conversions.
		/// </summary>
		public static object CallWithContext(ICallerContext context, object func, params object[] args) {
			PythonFunction function = func as PythonFunction;
			if (function != null) {
				return function.Call(args);
			}
			BoundMethod method = func as BoundMethod;
			if (method != null) {
				return Invoke(method.Target, method.Overloads, args);
			}
			return Invoke(null, ((Type)func).GetConstructors(), args);
		}

		static object Invoke(object target, MethodBase[] overloads, object[] args) {
			MethodBase best = null;
			object[] bestArgs = null;
			int bestCost = int.MaxValue;
			foreach (MethodBase overload in overloads) {
				ParameterInfo[] parameters = overload.GetParameters();
				if (parameters.Length != args.Length) {
					continue;
				}
				object[] converted = new object[args.Length];
				int cost = 0;
				for (int i = 0; i < args.Length && cost >= 0; i++) {
					int step = ConvertTo(args[i], parameters[i].ParameterType, out converted[i]);
					cost = step < 0 ? -1 : cost + step;
				}
				if (cost >= 0 && cost < bestCost) {
					best = overload;
					bestArgs = converted;
					bestCost = cost;
				}
			}
			if (best == null) {
				throw new ArgumentException(overloads[0].Name + "() takes no such arguments");
			}
			try {
				ConstructorInfo constructor = best as ConstructorInfo;
				return constructor != null ? constructor.Invoke(bestArgs) : best.Invoke(target, bestArgs);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Returns 0 when the value is taken as it is, 1 when a Python int becomes another .NET
		/// number (such as the float of a font size), -1 when it can't be passed.
		/// </summary>
		static int ConvertTo(object value, Type type, out object converted) {
			converted = value;
			if (value == null) {
				return type.IsValueType ? -1 : 0;
			}
			if (type.IsInstanceOfType(value)) {
				return 0;
			}
			if (value is int && type.IsPrimitive && type != typeof(bool) && type != typeof(char)) {
				converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				return 1;
			}
			return -1;
		}

		/// <summary>
		/// The public members of that name: static ones on a type, instance ones on an object. A
		/// string's methods are those of StringMethods.
		/// </summary>
		static MemberInfo[] GetMembers(object o, SymbolId name, out object target) {
			string attr = SymbolTable.IdToString(name);
			if (o is string) {
				o = new StringMethods((string)o);
			}
			Type type = o as Type;
			target = type == null ? o : null;
			type = type ?? o.GetType();
			MemberInfo[] members = type.GetMember(attr, BindingFlags.Public | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance));
			if (members.Length == 0) {
				throw new MissingMemberException("'" + type.Name + "' object has no attribute '" + attr + "'");
			}
			return members;
		}

		public static object GetAttr(ICallerContext context, object o, SymbolId name) {
			object target;
			MemberInfo[] members = GetMembers(o, name, out target);
			PropertyInfo property = members[0] as PropertyInfo;
			if (property != null) {
				return property.GetValue(target, null);
			}
			FieldInfo field = members[0] as FieldInfo;
			if (field != null) {
				return field.GetValue(target);
			}
			EventInfo ev = members[0] as EventInfo;
			if (ev != null) {
				return new BoundEvent(target, ev);
			}
			return new BoundMethod(target, members.OfType<MethodInfo>().ToArray());
		}

		/// <summary>
		/// Sets a property. "x.Click += f" arrives here as the assignment of the event that
		/// InPlaceAdd has already added f to, so an event is left as it is.
		/// </summary>
		public static void SetAttrStackHelper(object value, object o, SymbolId name, ICallerContext context) {
			object target;
			PropertyInfo property = GetMembers(o, name, out target)[0] as PropertyInfo;
			if (property != null) {
				object converted;
				ConvertTo(value, property.PropertyType, out converted);
				property.SetValue(target, converted, null);
			}
		}

		public static object Add(object x, object y) {
			if (x is string) {
				return (string)x + (string)y;
			}
			return (int)x + (int)y;
		}

		/// <summary>
		/// x += y. On an event (x.Click += f) it adds f as a handler, called with (sender, args).
		/// </summary>
		public static object InPlaceAdd(object x, object y) {
			BoundEvent ev = x as BoundEvent;
			if (ev != null) {
				ev.Event.AddEventHandler(ev.Target, (EventHandler)((sender, e) => CallWithContext(null, y, sender, e)));
				return ev;
			}
			return Add(x, y);
		}

		public static object Multiply(object x, object y) {
			return (int)x * (int)y;
		}

		public static object Negate(object x) {
			return -(int)x;
		}

		public static bool EqualRetBool(object x, object y) {
			return Equals(x, y);
		}

		public static bool IsTrue(object o) {
			if (o == null) {
				return false;
			}
			if (o is bool) {
				return (bool)o;
			}
			if (o is int) {
				return (int)o != 0;
			}
			if (o is string) {
				return ((string)o).Length != 0;
			}
			if (o is Enum) {
				return Convert.ToInt64(o, CultureInfo.InvariantCulture) != 0;
			}
			return true;
		}

		public static object MakeTuple(object[] items) {
			return Array.AsReadOnly(items);
		}

		/// <summary>
		/// A slice with no step, as main.cs writes them.
		/// </summary>
		public static object MakeSlice(object start, object stop, object step) {
			return new Slice(start, stop);
		}

		/// <summary>
		/// o[index] of a tuple, negative indexes counted from the end, or o[start:stop] of a string,
		/// its bounds clamped to the string.
		/// </summary>
		public static object GetIndex(object o, object index) {
			Slice slice = index as Slice;
			if (slice != null) {
				string s = (string)o;
				int start = Bound(slice.Start, s.Length, 0);
				int stop = Bound(slice.Stop, s.Length, s.Length);
				return stop > start ? s.Substring(start, stop - start) : "";
			}
			IList list = (IList)o;
			int i = (int)index;
			return list[i < 0 ? i + list.Count : i];
		}

		static int Bound(object bound, int length, int missing) {
			if (bound == null) {
				return missing;
			}
			int i = (int)bound;
			return Math.Min(Math.Max(i < 0 ? i + length : i, 0), length);
		}

		public static IEnumerator GetEnumeratorForIteration(object o) {
			return ((IEnumerable)o).GetEnumerator();
		}

		/// <summary>
		/// Keeps the exception an except clause is handling, until ClearException.
		/// </summary>
		public static object ExtractException(Exception e, PythonModule module) {
			handledException = e;
			return e;
		}

		public static void ClearException(PythonModule module) {
			handledException = null;
		}
	}

	public class BoundMethod {
		internal readonly object Target;
		internal readonly MethodBase[] Overloads;

		public BoundMethod(object target, MethodBase[] overloads) {
			Target = target;
			Overloads = overloads;
		}
	}

	public class BoundEvent {
		internal readonly object Target;
		internal readonly EventInfo Event;

		public BoundEvent(object target, EventInfo ev) {
			Target = target;
			Event = ev;
		}
	}

	public class Slice {
		internal readonly object Start;
		internal readonly object Stop;

		public Slice(object start, object stop) {
			Start = start;
			Stop = stop;
		}
	}

	/// <summary>
	/// The builtins that main.cs reads: open and str.
	/// </summary>
	public static class Builtin {
		public static PythonFile open(string name) {
			return new PythonFile(name, "r");
		}

		public static PythonFile open(string name, string mode) {
			return new PythonFile(name, mode);
		}

		public static string str(object o) {
			return o == null ? "None" : Convert.ToString(o, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A Python 2 file: one byte a character both ways (Latin-1), lines as stored, with no newline
	/// translation. Iterating over it gives its lines.
	/// </summary>
	public class PythonFile : IEnumerable {
		static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
		readonly StreamReader reader;
		readonly StreamWriter writer;

		public PythonFile(string name, string mode) {
			if (mode.IndexOf('w') >= 0) {
				writer = new StreamWriter(name, false, Latin1);
			} else {
				reader = new StreamReader(name, Latin1, false);
			}
		}

		public string readline() {
			StringBuilder line = new StringBuilder();
			int c;
			while ((c = reader.Read()) >= 0) {
				line.Append((char)c);
				if (c == '\n') {
					break;
				}
			}
			return line.ToString();
		}

		public void write(string s) {
			writer.Write(s);
		}

		public void close() {
			((IDisposable)reader ?? writer).Dispose();
		}

		public IEnumerator GetEnumerator() {
			for (string line = readline(); line.Length > 0; line = readline()) {
				yield return line;
			}
		}
	}

	/// <summary>
	/// The methods of a Python str that main.cs calls.
	/// </summary>
	public class StringMethods {
		readonly string value;

		public StringMethods(string value) {
			this.value = value;
		}

		public int find(string sub) {
			return value.IndexOf(sub, StringComparison.Ordinal);
		}

		public string lower() {
			return value.ToLowerInvariant();
		}

		public string replace(string old, string @new) {
			return value.Replace(old, @new);
		}
	}

	/// <summary>
	/// The clr module.
	/// </summary>
	public class ClrModule {
		public void AddReferenceByPartialName(string name) {
#pragma warning disable 618
			if (Assembly.LoadWithPartialName(name) == null) {
#pragma warning restore 618
				throw new FileNotFoundException("Could not add reference to assembly " + name);
			}
		}
	}
}
