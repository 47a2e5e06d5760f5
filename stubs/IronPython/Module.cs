// Stands in for the IronPython 1.x runtime: the module, symbol and function types that compiled
// module code names. Only what src/main.cs uses is here.
using System;
using System.Collections;
using System.Collections.Generic;
using IronPython.Runtime;

namespace IronPython.Compiler {
	/// <summary>
	/// Base of a compiled module. The runtime binds module globals through TrySetExtraValue.
	/// </summary>
	public abstract class CompiledModule {
		public abstract bool TrySetExtraValue(SymbolId name, object value);
	}

	public delegate void InitializeModule();
}

namespace IronPython.Runtime {
	public class PythonModule : IronPython.Runtime.Calls.ICallerContext {
		internal readonly IronPython.Compiler.CompiledModule Module;

		public PythonModule(IronPython.Compiler.CompiledModule module) {
			Module = module;
		}
	}

	public struct SymbolId {
		public readonly int Id;

		public SymbolId(int id) {
			Id = id;
		}
	}

	/// <summary>
	/// Turns names into ids and back. A compiled module holds the ids of __name__, __doc__, write
	/// and readline as constants, so those are fixed; every other name gets the next free id.
	/// </summary>
	public static class SymbolTable {
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		static int nextId = 103;

		static SymbolTable() {
			Add("__name__", 54);
			Add("__doc__", 76);
			Add("write", 101);
			Add("readline", 102);
		}

		static void Add(string name, int id) {
			ids[name] = id;
			names[id] = name;
		}

		public static SymbolId StringToId(string name) {
			int id;
			if (!ids.TryGetValue(name, out id)) {
				id = nextId++;
				Add(name, id);
			}
			return new SymbolId(id);
		}

		public static string IdToString(SymbolId id) {
			return names[id.Id];
		}
	}

	/// <summary>
	/// A module global that shares its name with a builtin. It holds null until the module binds
	/// the name, and until then Ops.CheckInitializedOrBuiltin gives the builtin.
	/// </summary>
	public class BuiltinWrapper {
		public object currentValue;

		public object CurrentValue {
			get { return currentValue; }
			set { currentValue = value; }
		}
	}

	/// <summary>
	/// Names the Python type that a compiled module's class stands for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PythonTypeAttribute : Attribute {
		public readonly Type Type;

		public PythonTypeAttribute(Type type) {
			Type = type;
		}
	}

	/// <summary>
	/// Marks the static field of a compiled module that the runtime sets to its PythonModule.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class PythonHiddenFieldAttribute : Attribute {
	}

	public class Dict : Hashtable {
	}
}

namespace IronPython.Runtime.Calls {
	public interface ICallerContext {
	}

	public delegate object CallTarget0();
	public delegate object CallTarget1(object arg0);
	public delegate object CallTarget2(object arg0, object arg1);

	/// <summary>
	/// A Python function compiled to a static method. The name, argument names and defaults are
	/// taken as the compiler writes them; the functions of main.cs have no defaults.
	/// </summary>
	public abstract class PythonFunction {
		readonly FunctionCode code = new FunctionCode();

		protected PythonFunction(PythonModule module, string name, string[] argNames, object[] defaults) {
		}

		public object FunctionCode {
			get { return code; }
		}

		public abstract object Call(object[] args);
	}

	public class Function0 : PythonFunction {
		readonly CallTarget0 target;

		public Function0(PythonModule module, string name, CallTarget0 target, string[] argNames, object[] defaults) : base(module, name, argNames, defaults) {
			this.target = target;
		}

		public override object Call(object[] args) {
			return target();
		}
	}

	public class Function1 : PythonFunction {
		readonly CallTarget1 target;

		public Function1(PythonModule module, string name, CallTarget1 target, string[] argNames, object[] defaults) : base(module, name, argNames, defaults) {
			this.target = target;
		}

		public override object Call(object[] args) {
			return target(args[0]);
		}
	}

	public class Function2 : PythonFunction {
		readonly CallTarget2 target;

		public Function2(PythonModule module, string name, CallTarget2 target, string[] argNames, object[] defaults) : base(module, name, argNames, defaults) {
			this.target = target;
		}

		public override object Call(object[] args) {
			return target(args[0], args[1]);
		}
	}

	/// <summary>
	/// A function's code object: where its source starts.
	/// </summary>
	public class FunctionCode {
		public int LineNumber { get; private set; }
		public string Filename { get; private set; }

		public void SetLineNumber(int lineNumber) {
			LineNumber = lineNumber;
		}

		public void SetFilename(string filename) {
			Filename = filename;
		}
	}
}
