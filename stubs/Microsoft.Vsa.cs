// Stands in for the script engine interfaces of Microsoft.Vsa.dll and the Visual Basic engine of
// Microsoft.VisualBasic.Vsa.dll (.NET 1.x/2.0), which are not part of .NET 4.8 or Mono. Only the
// members the chart's formula calculator uses; the engine compiles its code items with the
// Roslyn Visual Basic compiler (NuGet package VisualBasic).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Vsa
{
	public enum VsaItemType
	{
		Reference,
		AppGlobal,
		Code
	}

	public enum VsaItemFlag
	{
		None,
		Module,
		Class
	}

	public interface IVsaError
	{
		string Description { get; }
	}

	public interface IVsaSite
	{
		void GetCompiledState(out byte[] pe, out byte[] debugInfo);
		object GetEventSourceInstance(string itemName, string eventSourceName);
		object GetGlobalInstance(string name);
		void Notify(string notify, object info);
		bool OnCompilerError(IVsaError error);
	}

	public interface IVsaItem
	{
		string Name { get; }
	}

	public interface IVsaCodeItem : IVsaItem
	{
		string SourceText { get; set; }
	}

	public interface IVsaReferenceItem : IVsaItem
	{
		string AssemblyName { get; set; }
	}

	public interface IVsaItems
	{
		IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag);
	}

	public interface IVsaEngine
	{
		string RootMoniker { get; set; }
		IVsaSite Site { get; set; }
		string RootNamespace { get; set; }
		IVsaItems Items { get; }
		bool IsCompiled { get; }
		bool IsRunning { get; }
		Assembly Assembly { get; }
		void InitNew();
		bool Compile();
		void Run();
		void Reset();
		void Close();
	}

	public class VsaException : Exception
	{
		public VsaException(string message) : base(message)
		{
		}
	}
}

namespace Microsoft.VisualBasic.Vsa
{
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.Emit;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.Vsa;

	public class VsaEngine : IVsaEngine, IVsaItems
	{
		private string m_rootMoniker;
		private IVsaSite m_site;
		private string m_rootNamespace = string.Empty;
		private ArrayList m_items = new ArrayList();
		private Assembly m_assembly;
		private bool m_isRunning;

		public string RootMoniker
		{
			get { return m_rootMoniker; }
			set { m_rootMoniker = value; }
		}

		public IVsaSite Site
		{
			get { return m_site; }
			set { m_site = value; }
		}

		public string RootNamespace
		{
			get { return m_rootNamespace; }
			set { m_rootNamespace = value; }
		}

		public IVsaItems Items
		{
			get { return this; }
		}

		public bool IsCompiled
		{
			get { return m_assembly != null; }
		}

		public bool IsRunning
		{
			get { return m_isRunning; }
		}

		public Assembly Assembly
		{
			get { return m_assembly; }
		}

		public void InitNew()
		{
			m_items.Clear();
			m_assembly = null;
			m_isRunning = false;
		}

		public IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag)
		{
			// Every item type except Reference, AppGlobal included, becomes a code item here, and
			// the flag is ignored. The VSA engine itself creates a global item for AppGlobal.
			IVsaItem item = itemType == VsaItemType.Reference ? (IVsaItem)new ReferenceItem(name) : new CodeItem(name);
			m_items.Add(item);
			return item;
		}

		/// <summary>
		/// Compiles the code items into an assembly in memory; each error goes to the site.
		/// </summary>
		public bool Compile()
		{
			// mscorlib and the Visual Basic runtime, which vbc references by default, then the reference items.
			string runtimeDirectory = RuntimeEnvironment.GetRuntimeDirectory();
			ArrayList references = new ArrayList();
			references.Add(MetadataReference.CreateFromFile(typeof(object).Assembly.Location));
			references.Add(MetadataReference.CreateFromFile(Path.Combine(runtimeDirectory, "Microsoft.VisualBasic.dll")));
			ArrayList trees = new ArrayList();
			foreach (IVsaItem item in m_items)
			{
				if (item is ReferenceItem)
					references.Add(MetadataReference.CreateFromFile(Path.Combine(runtimeDirectory, ((ReferenceItem)item).AssemblyName)));
				else
					trees.Add(VisualBasicSyntaxTree.ParseText(((CodeItem)item).SourceText));
			}
			VisualBasicCompilation compilation = VisualBasicCompilation.Create(
				"DDSharpGraphFormulas" + Guid.NewGuid().ToString("N"),
				(SyntaxTree[])trees.ToArray(typeof(SyntaxTree)),
				(MetadataReference[])references.ToArray(typeof(MetadataReference)),
				new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary, rootNamespace: m_rootNamespace));
			using (MemoryStream image = new MemoryStream())
			{
				EmitResult result = compilation.Emit(image);
				if (!result.Success)
				{
					m_assembly = null;
					foreach (Diagnostic diagnostic in result.Diagnostics)
					{
						if (diagnostic.Severity == DiagnosticSeverity.Error && m_site != null)
							m_site.OnCompilerError(new Error(diagnostic.GetMessage()));
					}
					return false;
				}
				m_assembly = Assembly.Load(image.ToArray());
			}
			return true;
		}

		public void Run()
		{
			if (m_assembly == null)
				throw new VsaException("The engine has not been compiled.");
			m_isRunning = true;
		}

		public void Reset()
		{
			m_isRunning = false;
		}

		public void Close()
		{
			m_isRunning = false;
			m_assembly = null;
			m_items.Clear();
		}

		private sealed class ReferenceItem : IVsaReferenceItem
		{
			private string m_name;
			private string m_assemblyName;

			public ReferenceItem(string name)
			{
				m_name = name;
			}

			public string Name { get { return m_name; } }

			public string AssemblyName
			{
				get { return m_assemblyName; }
				set { m_assemblyName = value; }
			}
		}

		private sealed class CodeItem : IVsaCodeItem
		{
			private string m_name;
			private string m_sourceText = string.Empty;

			public CodeItem(string name)
			{
				m_name = name;
			}

			public string Name { get { return m_name; } }

			public string SourceText
			{
				get { return m_sourceText; }
				set { m_sourceText = value; }
			}
		}

		private sealed class Error : IVsaError
		{
			private string m_description;

			public Error(string description)
			{
				m_description = description;
			}

			public string Description { get { return m_description; } }
		}
	}
}
