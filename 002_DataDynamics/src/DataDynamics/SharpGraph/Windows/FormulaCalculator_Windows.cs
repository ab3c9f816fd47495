/*
 * Compiles formula expressions into methods and runs them on demand. FormulaEngine fixes the call
 * order: AddFormula and SetFormulaExpression register code, Prepare compiles and runs it, Evaluate
 * calls a compiled formula, and Unprepare releases the engine. ScriptFormulaEngine writes every
 * registered formula as a function in one generated VB.NET module. It compiles that module with a
 * Microsoft.Vsa engine and finds each function by reflection, so Evaluate works only after a
 * successful Prepare.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.Vsa;

namespace DataDynamics.SharpGraph.Windows
{
	internal abstract class FormulaEngine
	{
		public abstract void Prepare();
		public abstract void Unprepare();
		public abstract int AddFormula();
		public abstract void RemoveFormula(int formulaId);
		public abstract void Evaluate(int formulaId , object[] args , out object result);
		public abstract void SetFormulaExpression(int formulaId, string expression);
	}

	internal class ScriptFormulaEngine : FormulaEngine
	{
		//vars and constants related to how generated code look like
		private const String moduleTemplate = 
			@"
			Option Strict Off
			Imports System.Math
			Imports System.Collections
			Public Module $moduleName$
				$functions$
			End Module
		";
		
		/// <summary>
		/// The parameter names internalProviders and i are the names used in the
		/// "internalProviders(n)(i)" text that formula rewriting inserts, so the two must stay in
		/// step. Option Strict Off in the module permits the late-bound indexing that text relies
		/// on, and Imports System.Math lets expressions call Math functions unqualified.
		/// </summary>
		private const String functionTemplate = 
			@"
			Public Function $function$(internalProviders as ArrayList, i as Integer) As Double
				$function$ = $expression$
			End Function
		";
		
		private const String moduleTemplateCSharp = 
			@"
			import System.Math;
			import System.Collections;
			public class $moduleName$ {
				$functions$
			}
		";
			
		private const String functionTemplateCSharp = 
			@"
			static public function $function$(internalProviders: ArrayList, i: int): double {return ($expression$);}
		";

		/// <summary>
		/// Static, so every instance draws from one counter; it keeps module names and engine
		/// monikers from repeating.
		/// </summary>
		private static int currentEngineId = 0;

		/// <summary>
		/// Method stays null until a compile succeeds, and is reset to null before each new
		/// compile.
		/// </summary>
		private sealed class FormulaInfo
		{
			//function name
			public String FunctionName = String.Empty;
			//function expression
			public String Expression=String.Empty;
			//.NET method info
			public MethodInfo Method = null;
		}

		//Microsoft VSA Engine
		private IVsaEngine vsaEngine = null; 
		//code of all formulae
		private IVsaCodeItem codeItem = null;
		//formula infos
		private Hashtable formulas = new Hashtable();
		//current formula id counter
		private int currentFormulaId = 0;
		//was edited formula
		private bool codeItemChanged = false;
		//Engine type
		private ToggleState engineType;
		//engine type
		Type customEngineType = null;
		//generated code module template
		private string customModuleTemplate = string.Empty;
		//generated code function template
		private string customFunctionTemplate = string.Empty;
		//last exception occured during compilation
		private Exception lastException = null;
		public ScriptFormulaEngine(ToggleState engineType)
		{
			EngineKind = engineType;
		}

		public ToggleState EngineKind 
		{
			get {return engineType;}
			set
			{
				// An unchanged value returns before anything else, so the templates and engine are
				// left as they are.
				if(engineType == value)
					return;

				if(vsaEngine != null)
				{
					vsaEngine.Close();
					vsaEngine = null;
				}
				engineType = value;

				// Only VB_NET sets an engine type; other values leave a null type, which
				// CreateEngine cannot instantiate.
				switch(engineType)
				{
					case ToggleState.VB_NET:
						SetTemplates(  typeof(Microsoft.VisualBasic.Vsa.VsaEngine),
							moduleTemplate, functionTemplate
							);
						break;
					default:
						SetTemplates(null, string.Empty, string.Empty);
						break;
				}
			}
		}
	
		public void SetTemplates(Type engineType, string customModuleTemplate, string customFunctionTemplate)
		{
			this.customEngineType = engineType;
			this.customModuleTemplate = customModuleTemplate;
			this.customFunctionTemplate = customFunctionTemplate;
		}

		/// <summary>
		/// Compiles only when formulas changed since the last compile or since Unprepare. The
		/// engine is run only when compilation succeeded.
		/// </summary>
		public override void Prepare()
		{
			if(vsaEngine == null)
				CreateEngine();

			if(codeItemChanged)
			{
				GenerateAndCompileCodeItem();
				// Overrides the flag that GenerateAndCompileCodeItem sets at its end; a failed
				// compile leaves it true so that the next Prepare tries again.
				codeItemChanged = !vsaEngine.IsCompiled;
			}

			if(vsaEngine.IsCompiled && ! vsaEngine.IsRunning)
				vsaEngine.Run();
		}
		
		private void CreateEngine()
		{
			// The engine type must have a public parameterless constructor.
			IVsaEngine engine = (IVsaEngine)customEngineType.GetConstructor(System.Type.EmptyTypes).Invoke(null);
			engine.RootMoniker = "DDSharpGraph://formulas" + currentEngineId + "/";
			engine.Site = new VsaSite(this);
			engine.InitNew();
			engine.RootNamespace = "DDSharpGraph";
			IVsaReferenceItem refItem = (IVsaReferenceItem)engine.Items.CreateItem(
				"DDSharpGraphCore",
				VsaItemType.Reference,
				VsaItemFlag.None
				);
			// References the assembly holding SeriesCollection, so generated code can use this
			// library's types.
			refItem.AssemblyName = typeof(SeriesCollection).Assembly.Location;
			refItem = (IVsaReferenceItem)engine.Items.CreateItem(
				"System",
				VsaItemType.Reference,
				VsaItemFlag.None
				);
			refItem.AssemblyName = "System.dll";
			// One module code item holds all formulas; its SourceText is replaced on every
			// compile.
			codeItem = (IVsaCodeItem)engine.Items.CreateItem(
				"formula_code",
				VsaItemType.Code,
				VsaItemFlag.Module);
			vsaEngine = engine;
		}

		/// <summary>
		/// Requires a prior Prepare, since the engine is used without a null check. Marking the
		/// code changed makes the next Prepare rebuild the code on a new engine.
		/// </summary>
		public override void Unprepare()
		{
			vsaEngine.Close();
			vsaEngine = null;
			codeItemChanged = true;
		}

		public override int AddFormula()
		{
			// Ids start at 1 and are never reused; the first formula's function is named
			// "formula1".
			int currentId = ++currentFormulaId;
			FormulaInfo info = new FormulaInfo();
			info.FunctionName = "formula" + currentId.ToString(CultureInfo.InvariantCulture);
			formulas[currentId] = info;
			return currentId;
		}

		public override void RemoveFormula(int formulaId)
		{
			formulas.Remove(formulaId);
		}

		/// <summary>
		/// args must match the generated signature: an ArrayList of providers and an Integer index.
		/// The function is shared in a VB module, so it is invoked without a target, and any error
		/// from the formula arrives wrapped in a TargetInvocationException.
		/// </summary>
		public override void Evaluate(int formulaId, object[] args, out object result)
		{
			FormulaInfo formulaInfo = formulas[formulaId] as FormulaInfo;
			try
			{
				result = formulaInfo.Method.Invoke(null, args);
			}
			catch(System.Exception e)
			{
				throw e;
			}
		}

		public override void SetFormulaExpression(int formulaId, string expression)
		{
			FormulaInfo formulaInfo = formulas[formulaId] as FormulaInfo;
			formulaInfo.Expression = expression;
			codeItemChanged = true;
		}

		/// <summary>
		/// Builds one function per registered formula from the templates, then compiles. A new
		/// module name per build keeps the reflection lookup from finding a type from an earlier
		/// compile.
		/// </summary>
		private void GenerateAndCompileCodeItem()
		{
			currentEngineId++;
			String moduleName = "GraphFormulaCode" + currentEngineId;

			// A running engine must be reset before its source can be replaced.
			if(vsaEngine.IsRunning)
				vsaEngine.Reset();

			StringBuilder functionsBody = new StringBuilder();
			foreach(int key in formulas.Keys)
			{
				FormulaInfo info = formulas[key] as FormulaInfo;
				string code = customFunctionTemplate
					.Replace("$function$", info.FunctionName)
					.Replace("$expression$", info.Expression);
				functionsBody.Append("\n").Append(code);
				// Clearing the method here means a failed compile leaves no method from the
				// previous assembly in use.
				info.Method = null;
			}
			codeItem.SourceText = customModuleTemplate.Replace("$moduleName$", moduleName)
				.Replace("$functions$", functionsBody.ToString());

			try
			{
				lastException = null;
				if(vsaEngine.Compile())
				{
					vsaEngine.Run();
					String qualifiedClassName = vsaEngine.RootNamespace + "." + moduleName;
					// The type lookup throws if the type is missing and ignores case.
					Type type = (Type)vsaEngine.Assembly.GetType(qualifiedClassName, true, true);
					foreach(int key in formulas.Keys)
					{
						FormulaInfo info = formulas[key] as FormulaInfo;
						info.Method = type.GetMethod(info.FunctionName);
					}
				}
				else
				{
					// lastException was set by VsaSite.OnCompilerError during Compile.
					throw lastException;
				}
			}
			catch(VsaException e)
			{
				throw e;
			}
			codeItemChanged = true;
		}

		/// <summary>
		/// Engine host callbacks: it offers no cached compiled state, events or globals, and turns
		/// compiler errors into the parent's lastException.
		/// </summary>
		private class VsaSite : IVsaSite
		{
			private ScriptFormulaEngine parent;

			private VsaSite()
			{
			}
			
			public VsaSite(ScriptFormulaEngine parent)
			{
				this.parent = parent;
			}

			public void GetCompiledState(out byte[] pe, out byte[] debugInfo)
			{
				pe = new byte[0];
				debugInfo = new byte[0];
			}

			public object GetEventSourceInstance(string itemName, string eventSourceName)
			{
				return null;
			}
		
			public object GetGlobalInstance(string name)
			{
				return null;
			}
		
			public void Notify(string notify, object info)
			{
			}

			/// <summary>
			/// Returning false asks the engine to stop reporting errors, so only the first one is
			/// kept.
			/// </summary>
			public bool OnCompilerError(IVsaError error)
			{
				parent.lastException = new Exception("Script compilation error: " + error.Description);
				return false;
			}
		}
	}
}
