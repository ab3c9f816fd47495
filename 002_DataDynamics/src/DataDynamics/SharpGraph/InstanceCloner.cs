namespace DataDynamics.SharpGraph
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Globalization;
	using System.Reflection;

	internal sealed class InstanceCloner
	{
		private InstanceCloner()
		{
		}
		
		internal const string AutoValue = "Auto";
		
		///<summary>
		///Creates remote instance descriptor for given object
		///</summary>
		///<param name="obj">Object, which instance descriptor is created for</param>
		///<returns>InstanceDescriptor instance</returns>
		public static InstanceDescriptor CreateInstanceDescriptor(object obj)
		{
			// Returns null when no public constructor can recreate the object. Other exceptions
			// are not caught and reach the caller.
			try
			{
				return CreateInstanceDescriptor2(obj);
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		///<summary>
		///Returns true if obj1 is value type of equals to obj2; otherwise returns false
		///</summary>
		///<param name="obj1">Obj 1</param>
		///<param name="obj2">Obj 2</param>
		///<returns>true if obj1 equals to obj2; otherwise false</returns>
		public static bool AreEquivalent(object obj1, object obj2)
		{
			// Types that implement IPropertyEquatable are compared by their properties. Otherwise
			// Equals is used. A null obj1 throws.
			IPropertyEquatable valueType = obj1 as IPropertyEquatable;
			if (valueType != null)
				return valueType.EqualsByProperties(obj2);
		
			return obj1.Equals(obj2);
		}
		
		/// <summary>
		/// Among the constructors that rebuild an equivalent object, the one with the fewest
		/// parameters wins. When two have the same count, the first one found is kept.
		/// </summary>
		private static InstanceDescriptor CreateInstanceDescriptor2(object obj)
		{
			// best matching constructor and its arguments
			ConstructorInfo bestConstructor = null;
			object[] bestArgs = null;

			Type type = obj.GetType();
			// get all the public constructors of current type
			ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			if (constructors == null || constructors.Length==0)
				throw new InvalidOperationException("Cant find any public constructor for " + type.Name);

			foreach (ConstructorInfo ctor in constructors)
			{
				// call CreateInstance to get the "copy" object for constructor
				//try to create the current object, based on the constructors info
				object[] args;
				// Each constructor is invoked once for real during the search, so constructors
				// with side effects run even when they are rejected.
				object clonedObj = CreateInstance(ctor, obj, out args);
				if (clonedObj != null && AreEquivalent(clonedObj,obj))
				{
					// set best constructor and best to new value
					if (bestConstructor == null)
					{
						bestConstructor = ctor;
						bestArgs = args;
					}
					else if (ctor.GetParameters().Length < bestConstructor.GetParameters().Length)
					{
						bestConstructor = ctor;
						bestArgs = args;
					}
				}
			}

			if (bestConstructor == null)
				throw new InvalidOperationException("Can't recreate object from any public constructor");

			//else return instance descriptor using new args
			return new InstanceDescriptor(bestConstructor, bestArgs);

		}
		
		///<summary>
		///Creates a copy of given object
		///</summary>
		///<param name="obj">Object instance</param>
		///<returns>newly created copy</returns>
		///<exception cref="InvalidOperationException">Cant create copy</exception>
		public static object CloneObject(object obj)
		{
			// A null input returns null instead of throwing.
			if (obj == null)
				return null;

			object[] args;
			
			Type type = obj.GetType();
			object clone = null;
			// get all the public constructors of current type
			ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

			if (constructors == null || constructors.Length==0)
				throw new InvalidOperationException("Cant find any public constructor for " + type.Name);

			// The first constructor whose trial instance is equivalent is used. The arguments are
			// then deep-copied and the constructor is invoked a second time, so the result does
			// not share those arguments with the source.
			foreach (ConstructorInfo ctor in constructors)
			{
				// call CreateInstance to get the "copy" object for constructor
				//try to create the current object, based on the constructors info
				clone = CreateInstance(ctor, obj, out args);
				if (clone!=null && InstanceCloner.AreEquivalent(clone,obj))
				{
					object[] copiedargs = new object[args.Length];
					for (int i=0; i < args.Length; i++)
					{
						object arg = args[i];
						if (arg == null)
							copiedargs[i] = null;
						else if (arg is Item)
							copiedargs[i] = CloneObject(arg);
						else if (arg.GetType().IsPrimitive || arg.GetType().IsEnum || arg is Color)
							copiedargs[i] = arg;
						else if (arg is Windows.Annotations.AnnotationsCollection && obj is Windows.Series)
						{
							Windows.Annotations.AnnotationsCollection annotations = (Windows.Annotations.AnnotationsCollection)arg;
							Windows.Annotations.AnnotationsCollection annotations2 = new Windows.Annotations.AnnotationsCollection();
							foreach(Windows.Annotations.Annotation a in annotations)
								annotations2.Add((Windows.Annotations.Annotation)CloneObject(a));
							copiedargs[i] = annotations2;
						}
						else if (arg is ICloneable)
							copiedargs[i] = ((ICloneable)arg).Clone();
						else
							throw new InvalidOperationException("Style Cloning: Can't recreate object of type "+type.FullName +"\nDue to problems with argument of type "+arg.GetType().FullName);

					}

					clone = ctor.Invoke(copiedargs);
					return clone;
				}
			}
			
			// ICloneable is used only when no constructor can reproduce the object.
			ICloneable cloneable = obj as ICloneable;
			if (cloneable != null)
				return cloneable.Clone();

			throw new InvalidOperationException("Can't recreate object of type "+obj.GetType());
		}

		/// <summary>
		/// Fills each constructor parameter from the source property with the same name, with the
		/// first letter upper-cased. For example, parameter "color" reads property "Color". Returns
		/// null if any parameter has no matching property or if invoking the constructor fails.
		/// </summary>
		private static object CreateInstance(ConstructorInfo ctor, object source, out object[] args)
		{
			// object created by current constructor
			object clonedObj = null;

			// fill paramInfo with information about parameters of current ctor
			ParameterInfo[] paramInfo = ctor.GetParameters();

			// create args array with length of paramInfo
			args = new object[paramInfo.Length];

			// get all public properties of provided obj
			PropertyInfo[] infoArray = source.GetType().GetProperties(
				BindingFlags.Instance |	BindingFlags.Public);

			for (int i=0; i<paramInfo.Length;i++)
			{
				ParameterInfo info = paramInfo[i];

				// construct property name by making first letter be uppercase
				string propName = info.Name;
				// capitalize first letter
				propName = propName.Substring(0,1).ToUpper(CultureInfo.InvariantCulture) + propName.Substring(1);

				// set flag to check whether we found the property
				bool propFound = false;

				// iterate through properties of provided obj to set in to
				// the value which has the name like current parameter name
				foreach(PropertyInfo pi in infoArray)
				{
					if (pi.Name == propName)
					{
						// set value of property pi to
						// the parameter number i
						args[i] = pi.GetValue(source, null);
						// set flag to true
						propFound = true;
						break;
					}
				}

				// if we dont find property with similar name - exit and return null
				if (!propFound)
					return null;
			}

			// disable attaching of items
			foreach (object argobj in args)
			{
				IGraphItem item = argobj as IGraphItem;
				if (item != null)
					item.IsAttachable = false;
			}

			// instantiate new object
			try
			{
				clonedObj = ctor.Invoke(args);
			}
			catch (MethodAccessException)
			{
				// sorry here we cant do anything
			}
			catch (ArgumentException)
			{
				// sorry here we cant do anything
			}
			catch (System.Reflection.TargetInvocationException)
			{
				// sorry here we cant do anything
			}
			catch (System.Reflection.TargetParameterCountException)
			{
				// sorry here we cant do anything
			}
			finally
			{
				// enable attaching again
				foreach (object argobj in args)
				{
					IGraphItem item = argobj as IGraphItem;
					if (item != null)
						item.IsAttachable = true;
				}
			}

			return clonedObj;
		}
		
		///<summary>
		///Excludes specifed properties.
		///</summary>
		///<param name="properties">List of properties to filter</param>
		///<param name="propertiesToExclude">List of names of properties to exclude</param>
		///<returns>Filtered list of properties</returns>
		public static PropertyInfo[] FilterProperties(PropertyInfo[] properties, string[] propertiesToExclude)
		{
			ArrayList list = new ArrayList();
			Hashtable exclusion = new Hashtable();
			for (int i=0;i<propertiesToExclude.Length;i++)
			{
				string name = propertiesToExclude[i];
				// When a Hashtable key is missing, the lookup returns null, so only names that
				// were listed are excluded.
				exclusion[name] = true;
			}
			for (int i=0;i<properties.Length;i++)
			{
				PropertyInfo pi = properties[i];
				if (exclusion[pi.Name] == null)
					list.Add(pi);
			}
			return (PropertyInfo[])list.ToArray(typeof(PropertyInfo));
		}
		
		///<summary>
		///Excludes specifed properties.
		///</summary>
		///<param name="allProperties">List of properties to filter</param>
		///<param name="propertiesToExclude">List of names of properties to exclude</param>
		///<returns>Filtered list of properties</returns>
		public static PropertyDescriptorCollection FilterPropertyDescriptors(PropertyDescriptorCollection allProperties, string[] propertiesToExclude)
		{
			ArrayList list = new ArrayList();
			ArrayList nonExcluded = new ArrayList(propertiesToExclude);
			foreach(PropertyDescriptor property in allProperties)
				if (!nonExcluded.Contains(property.Name))
					list.Add(property);
			
			return new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
		}

		///<summary>
		///Filters values of specifed types aggreement converter
		///</summary>
		///<param name="context">Contextual information</param>
		///<param name="converter">Instance of type converter</param>
		///<param name="valuesCollection">Standard Values Collection</param>
		///<returns>Filtered standard values collection</returns>
		public static TypeConverter.StandardValuesCollection FilterStandardValues(ITypeDescriptorContext context, TypeConverter converter, TypeConverter.StandardValuesCollection valuesCollection)
		{
			ArrayList al = new ArrayList();
			foreach (object obj in valuesCollection)
			{
				if (converter.IsValid(context, obj))
					al.Add(obj);
			}
			return new TypeConverter.StandardValuesCollection(al);
		}
	}
}
