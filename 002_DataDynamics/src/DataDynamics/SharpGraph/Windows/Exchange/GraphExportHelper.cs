/*
 * Renders a SharpGraph control into a bitmap or onto a device, and converts object graphs to and
 * from XML. SerializeToXml picks one form per object: the object's own ToXml, a list, a
 * dictionary, a PNG image, a null marker, or TypeConverter text. DeserializeFromXml follows the
 * same branches in reverse and recurses for list and dictionary items.
 * context.RegisteredComponents is the shared state. On writing it maps each named component to a
 * GUID: the first occurrence gets an id attribute and later ones become reference-id elements. On
 * reading it maps those id strings back to objects, so an element with an id must be read before
 * any element that refers to it.
 */
using System;
using System.Collections;
using System.Reflection;

using DataDynamics.SharpGraph.Graphics;
using System.Xml;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Globalization;

namespace DataDynamics.SharpGraph.Windows.Exchange
{
	internal class GraphExportHelper
	{
        private GraphExportHelper() { }
        /// <summary>
        /// Draws the control at the requested size into a new 32-bit ARGB bitmap, using a GDI
        /// device built on the bitmap's Graphics, and returns the bitmap.
        /// </summary>
        public static Bitmap CreateBitmap(SharpGraph sharpGraphControl, int width, int height)
        {
            Bitmap sgimg = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            System.Drawing.Graphics grx = System.Drawing.Graphics.FromImage(sgimg);
            Device sgd = new DataDynamics.SharpGraph.Graphics.Devices.DeviceGdi(grx);
            RenderToDevice(sharpGraphControl, sgd, width, height);

            return sgimg;
        }
        /// <summary>
        /// The output region starts at the origin and matches the requested size. UpdateCoreLayout
        /// must load the control's chart into the renderer before Draw renders it over the same
        /// rectangle.
        /// </summary>
        public static void RenderToDevice(SharpGraph sharpGraphControl, Device sgd, int width, int height)
        {
            Charting.ChartRenderer renderer = new Charting.ChartRenderer();
            renderer.Device = sgd;
            sgd.InputRegion = new Bar(width, height, 100);
            sgd.OutputRegion = new System.Drawing.Rectangle(0, 0, width, height);
            sharpGraphControl.UpdateCoreLayout(renderer);
            renderer.Draw(new RectangleF(0, 0, width, height));
        }
		/// <summary>
		/// Produces one element named nodeName for obj. A named component already in
		/// RegisteredComponents becomes an empty element whose reference-id holds its GUID, so
		/// shared components are written in full only once. Otherwise the first matching branch
		/// below builds the element.
		/// </summary>
		internal static XmlNode SerializeToXml(object obj, string nodeName, GraphXmlSerializationContext context)
		{
			XmlNode result = null;

			bool iNamedComponent = obj is INamedComponent;
		
			if (iNamedComponent && context.RegisteredComponents != null)
			{
                object o = context.RegisteredComponents[obj];
				if (o != null)
				{ 
					Guid guid = (Guid)o;
                    XmlElement elem = context.Doc.CreateElement(nodeName);
                    XmlAttribute attr = context.Doc.CreateAttribute("reference-id");
                    attr.Value = guid.ToString();
                    elem.Attributes.Append(attr);
                    return elem;
				}
			}

			IGraphXmlSerializable serializable = obj as IGraphXmlSerializable;
			if (serializable != null)
			{
				result = serializable.ToXml(nodeName, context);
			}
			else if (obj is IList)
			{
				// Each item becomes a child named after its runtime type's simple name, which
				// DeserializeFromXml matches against the expected item type. Items must therefore
				// be non-null.
				IList list = (IList)obj;
				XmlElement resultOfList = context.Doc.CreateElement(nodeName);
				
				foreach (object item in list)
				{
					XmlNode itemNode = SerializeToXml(item, item.GetType().Name, context);
					resultOfList.AppendChild(itemNode);
				}
				result = resultOfList;
			}
			else if (obj is IDictionary)
			{
				// Values are written like list items, with the key's ToString in a key attribute.
				// Reading back always gives string keys, so an int key 5 returns as "5".
				IDictionary m = (IDictionary)obj;
				XmlElement dictNode = context.Doc.CreateElement(nodeName);

				foreach (object key in m.Keys)
				{
					object value = m[key];
					XmlNode itemNode = SerializeToXml(value, value.GetType().Name, context);
					dictNode.AppendChild(itemNode);

					XmlAttribute keyAttr = context.Doc.CreateAttribute("key");
					keyAttr.Value = key.ToString();
					itemNode.Attributes.Append(keyAttr);
				}
				result = dictNode;
			}
			else if (obj is Bitmap)
			{
				// The image is stored as PNG bytes encoded in Base64 inside a CDATA section.
				// DeserializeFromXml reads this form back when the expected type is Image.
				Bitmap image = (Bitmap)obj;

				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				image.Save(stream, ImageFormat.Png);
				byte[] buffer = stream.ToArray();
				
				string b64 = Convert.ToBase64String(buffer);
				XmlElement imgEl = context.Doc.CreateElement(nodeName);
				imgEl.AppendChild(context.Doc.CreateCDataSection(b64));

				result = imgEl;
			}
			else
			{
				// Null is written as an empty element marked special-value="null". On reading,
				// that marker stops DeserializeFromXml from constructing a new object.
				if (obj == null)
				{
					XmlElement xel = context.Doc.CreateElement(nodeName);
					xel.SetAttribute("special-value", "null");
					result = xel;
				}
				else
				{
					// Everything else goes through its TypeConverter with the invariant culture,
					// so numbers keep "." as the decimal separator. A converter that returns null
					// makes the type unsupported.
					TypeConverter converter = TypeDescriptor.GetConverter(obj.GetType());
					string str = converter.ConvertToString(null, CultureInfo.InvariantCulture, obj);

					if (str == null)
						throw new NotImplementedException("Serialization to XML is not supported by " + obj.GetType().FullName);

					XmlElement xel = context.Doc.CreateElement(nodeName);
					XmlText xt = context.Doc.CreateTextNode(str);
					xel.AppendChild(xt);
					result = xel;
				}
			}

			// The id is attached only after the content is built, and the component is registered
			// under a new GUID so that later occurrences become reference-id elements.
			if (iNamedComponent && context.RegisteredComponents != null)
			{
				Guid guid = Guid.NewGuid();
				context.RegisteredComponents.Add(obj, guid);
				XmlAttribute attr = context.Doc.CreateAttribute("id");
                attr.Value = guid.ToString();
				result.Attributes.Append(attr);
			}

			return result;
		}

        /// <summary>
        /// Fills or replaces obj from node. Serializable objects, lists and dictionaries are filled
        /// in place. Arrays, images, scalars and resolved references produce a new object, which is
        /// why obj is passed by reference.
        /// </summary>
        internal static void DeserializeFromXml(ref object obj, XmlNode node, Type objType, GraphXmlSerializationContext context)
        {
            // A reference-id must match an id registered by an earlier element in document order;
            // an unknown id throws.
            XmlAttribute refAttr = node.Attributes["reference-id"];
            if (refAttr != null && context.RegisteredComponents != null)
            {
                object obj1 = context.RegisteredComponents[refAttr.Value];
                if (obj1 == null)
                    throw new InvalidOperationException("Can't resolve reference to " + refAttr.Value + " for " + node.Name);
                obj = obj1;
                return;
            }

            bool specialValueIsNull = false;
            XmlAttribute attrSpecialValue = node.Attributes["special-value"];
            if (attrSpecialValue != null && attrSpecialValue.Value == "null")
                specialValueIsNull = true;

            // Only IGraphXmlSerializable types and Hashtable are created here, through their
            // parameterless constructors. A list that is not an array is filled only when obj
            // already holds one; scalars come from the converter below.
            if (obj == null && !specialValueIsNull)
            {
                if (objType.GetInterface(typeof(IGraphXmlSerializable).FullName) != null || objType == typeof(Hashtable))
                {
                    obj = objType.GetConstructor(new Type[0]).Invoke(new object[0]);
                }
            }

            IGraphXmlSerializable serializable = obj as IGraphXmlSerializable;
            if (serializable != null)
            {
                serializable.FromXml(node, context);
            }
            else
            {
                IList list = obj as IList;
                if (list != null || objType.IsArray)
                {
                    MethodInfo addMethod;
                    Type itemType; 

                    // An array cannot grow, so its items are collected in a temporary ArrayList
                    // and converted with ToArray(itemType) at the end.
                    if (objType.IsArray)
                    {
                        ArrayList tmpList = new ArrayList();
                        addMethod = tmpList.GetType().GetMethod("Add"); 
                        itemType = objType.GetElementType();
                        list = tmpList;
                    }
                    else
                    {
                        // An existing list is emptied first, through IClearable when the list
                        // implements it, so reading replaces its items rather than appending. The
                        // item type comes from the first parameter of the list's Add method; for
                        // ArrayList that is object.
                        IClearable clearable = list as IClearable;
                        if (clearable != null)
                        {
                            clearable.Clear();
                        }
                        else
                        {
                            list.Clear(); 
                        }

                        Type listType = list.GetType();
                        addMethod = listType.GetMethod("Add");
                        ParameterInfo param = addMethod.GetParameters()[0];
                        itemType = param.ParameterType;

                    }

                    foreach (XmlNode n in node)
                    {
                        object item = null;
                        // A child named exactly like the item type is read as that type. Any other
                        // name is looked up by simple name and must resolve to a subclass of the
                        // item type; an item type of object accepts any resolved class.
                        if (n.Name == itemType.Name)
                        {
                            DeserializeFromXml(ref item, n, itemType, context);
                        }
                        else
                        {
                            DeserializeFromXml(ref item, n, GetTypeByNameHelper(itemType, n.Name), context);
                            if (!item.GetType().IsSubclassOf(itemType))
                                throw new Exception("Wrong collection item " + n.Name);
                        }

                        addMethod.Invoke(list, new object[] { item });
                    }

                    if (objType.IsArray)
                    {
                        obj = ((ArrayList)list).ToArray(itemType);
                    }
                }
                else if (objType == typeof(Image))
                {
                    // Expects the CDATA section written by SerializeToXml as the first child;
                    // without it the result is null.
                    System.Xml.XmlCDataSection cdataNode = node.FirstChild as System.Xml.XmlCDataSection;
                    if (cdataNode != null)
                    {
                        string base64 = cdataNode.Value;

                        byte[] buffer = Convert.FromBase64String(base64);
                        System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer);

                        Bitmap bitmap = new Bitmap(stream);
                        obj = bitmap;
                    }
                    else
                    {
                        obj = null;
                    }
                }
                else if (obj is IDictionary)
                {
                    IDictionary ht = (IDictionary)obj;

                    // Every child must carry a key attribute, and its type is found from the
                    // element name through ResolveType. Entries go in through IDictionary.Add, so
                    // a duplicate key throws.
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        XmlAttribute attr = subNode.Attributes["key"];
                        if (attr == null)
                            throw new InvalidOperationException("Subnode of Hastable doesn't contain key attribute");

                        Type t = ResolveType(subNode.Name);
                        object item = null;
                        DeserializeFromXml(ref item, subNode, t, context);
                        ht.Add(attr.Value, item);
                    }
                }
                else
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(objType);

                    string value;
                    // The text comes from the first child, or is empty when the element has none.
                    if (node.FirstChild != null)
                    {
                        if (node.FirstChild is XmlText)
                            value = ((XmlText)node.FirstChild).Value;
                        else
                            value = node.FirstChild.Value;
                    }
                    else
                    {
                        value = "";
                    }

                    try
                    {
                        // NaN is matched as text before the converter runs. Empty text gives null
                        // for every type except string, so an empty numeric element becomes null
                        // rather than 0.
                        if (objType == typeof(double) && value == double.NaN.ToString())
                        {
                            obj = double.NaN;
                        }
                        else if (objType == typeof(float) && value == float.NaN.ToString())
                        {
                            obj = float.NaN;
                        }
                        else if (value.Length == 0 && objType != typeof(string))
                        {
                            obj = null;
                        }
                        else
                        {
                            obj = converter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
                        }
                    }
                    catch (Exception e)
                    {
                        // With StrictImport set, a conversion error propagates; otherwise the
                        // value becomes null.
                        if (context.StrictImport)
                        {
                            throw e;
                        }
                        else
                        {
                            obj = null;
                        }
                    }
                }
            }
            
            // Registration happens once obj is complete and is keyed by the id string, which is
            // what the reference-id lookups above search for.
            XmlAttribute idAttr = node.Attributes["id"];
            if (idAttr != null && context.RegisteredComponents != null)
                context.RegisteredComponents.Add(idAttr.Value, obj);
        }

        /// <summary>
        /// Searches this assembly's public types, then those of the base type's assembly, and
        /// returns the first type whose simple name matches. Namespaces are ignored, so of two
        /// public types with the same name, the one found first wins; no match throws.
        /// </summary>
        private static Type GetTypeByNameHelper(Type baseType, String name)
        {
            ArrayList list = new ArrayList();
            Assembly yourAssem = typeof(GraphExportHelper).Assembly;
            list.AddRange(yourAssem.GetExportedTypes());
            
            // also look in the assembly containing the base type if it's 
            // not this assembly
            if(baseType.Assembly != yourAssem)
            {
                list.AddRange(baseType.Assembly.GetExportedTypes());
            }

            foreach(Type type in list)
            {
                if (type.Name == name)
                {
                    return type;
                }
            }
   
            throw new Exception("Can't find type for " + name);
        }

        /// <summary>
        /// ResolveType tries these namespaces in this order, and the first hit wins.
        /// </summary>
        private static string[] gs_namespaces = new string[] {
            "DataDynamics.SharpGraph.Windows", 
            "DataDynamics.SharpGraph.Graphics",
            "System",
            "System.Collections",
        };

        /// <summary>
        /// Builds a full name from each namespace in turn and passes it to Type.GetType, which
        /// without an assembly name looks in the calling assembly and the core library. For
        /// example, "Hashtable" resolves as System.Collections.Hashtable unless an earlier
        /// namespace holds a type of that name.
        /// </summary>
        internal static Type ResolveType(string typeName)
        {
            foreach (string ns in gs_namespaces)
            {
                Type t = Type.GetType(ns + "." + typeName);
                if (t != null)
                    return t;
            }
            throw new InvalidOperationException("Can't find Type for " + typeName);
        }
	}
}
