// Stand-in for the .NET Framework's System.AddIn (not in Mono): discovery and activation of
// add-ins in a pipeline folder, in process. Discovery reads the add-ins' attributes without
// loading their classes; activation loads the add-in and joins it to the host through the
// add-in-side and host-side adapters found in the pipeline.
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.AddIn.Hosting
{
	public static class AddInStore
	{
		static readonly string[] Segments = { "Contracts", "AddInViews", "AddInSideAdapters", "HostSideAdapters", "AddIns" };

		/// <summary>Checks the pipeline folder; returns a warning for each segment folder it lacks.</summary>
		public static string[] Update(string pipelineRootFolderPath)
		{
			return Segments.Where(s => !Directory.Exists(Path.Combine(pipelineRootFolderPath, s)))
				.Select(s => "The pipeline folder " + pipelineRootFolderPath + " has no " + s + " folder").ToArray();
		}

		/// <summary>The add-ins in the pipeline's AddIns folders whose class implements the view.</summary>
		public static Collection<AddInToken> FindAddIns(Type hostViewOfAddIn, string pipelineRootFolderPath, params string[] addInPaths)
		{
			var tokens = new Collection<AddInToken>();
			var addIns = Path.Combine(pipelineRootFolderPath, "AddIns");
			if (!Directory.Exists(addIns)) return tokens;
			ResolveEventHandler resolve = (s, e) => ReflectionOnlyResolve(e, pipelineRootFolderPath);
			AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolve;
			try
			{
				foreach (var file in Directory.GetDirectories(addIns).SelectMany(d => Directory.GetFiles(d, "*.dll")).OrderBy(f => f))
				{
					Assembly assembly;
					try { assembly = Assembly.ReflectionOnlyLoadFrom(file); }
					catch (BadImageFormatException) { continue; }
					foreach (var type in Types(assembly))
					{
						var addIn = CustomAttributeData.GetCustomAttributes(type).FirstOrDefault(a => a.Constructor.DeclaringType.FullName == typeof(AddInAttribute).FullName);
						if (addIn == null || !type.GetInterfaces().Any(i => i.FullName == hostViewOfAddIn.FullName)) continue;
						tokens.Add(new AddInToken(pipelineRootFolderPath, file, type.FullName, (string)addIn.ConstructorArguments[0].Value));
					}
				}
			}
			finally
			{
				AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolve;
			}
			return tokens;
		}

		/// <summary>The types of an assembly that load.</summary>
		internal static IEnumerable<Type> Types(Assembly assembly)
		{
			try { return assembly.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		static Assembly ReflectionOnlyResolve(ResolveEventArgs e, string root)
		{
			var name = new AssemblyName(e.Name).Name + ".dll";
			var near = new[] { Path.GetDirectoryName(e.RequestingAssembly?.Location ?? ""), Path.Combine(root, "AddInViews"), Path.Combine(root, "Contracts") }
				.Select(d => Path.Combine(d, name)).FirstOrDefault(File.Exists);
			return near != null ? Assembly.ReflectionOnlyLoadFrom(near) : Assembly.ReflectionOnlyLoad(e.Name);
		}
	}

	public sealed class AddInToken
	{
		readonly string root;
		readonly string assemblyPath;
		readonly string typeName;

		internal AddInToken(string root, string assemblyPath, string typeName, string name)
		{
			this.root = root;
			this.assemblyPath = assemblyPath;
			this.typeName = typeName;
			Name = name;
		}

		public string Name { get; }

		/// <summary>Creates the add-in in the given (the current) AppDomain and returns the host's
		/// view of it: add-in → add-in-side adapter → contract → host-side adapter.</summary>
		public T Activate<T>(AppDomain target)
		{
			if (target != AppDomain.CurrentDomain) throw new NotSupportedException("Add-ins are activated in the current AppDomain only");
			var addIn = Activator.CreateInstance(Assembly.LoadFrom(assemblyPath).GetType(typeName, true));
			var contract = Adapt<AddInAdapterAttribute>("AddInSideAdapters", addIn, t => true);
			return (T)Adapt<HostAdapterAttribute>("HostSideAdapters", contract, t => typeof(T).IsAssignableFrom(t));
		}

		/// <summary>Wraps the object in the segment's adapter whose constructor takes it.</summary>
		object Adapt<TAttribute>(string segment, object inner, Func<Type, bool> fits) where TAttribute : Attribute
		{
			foreach (var file in Directory.GetFiles(Path.Combine(root, segment), "*.dll"))
				foreach (var type in AddInStore.Types(Assembly.LoadFrom(file)).Where(t => t.IsDefined(typeof(TAttribute), false) && fits(t)))
				{
					var constructor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(inner));
					if (constructor != null) return constructor.Invoke(new[] { inner });
				}
			throw new InvalidOperationException("No " + segment + " adapter in " + root + " takes " + inner.GetType());
		}
	}
}
