using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Linq;

namespace Ixdalin.Utilities.Reflection
{
	/// <summary>
	/// Result of the FindReference method
	/// </summary>
	public class FindResult
	{
		#region Data members

		private object m_FoundObject;
		private string m_FoundObjectDisplayName;
		private string m_PropertyName;
		private string m_DisplayName;

		#endregion

		#region Constructors

		public FindResult(object foundObject, string propertyName)
		{
			FoundObject = foundObject;
			PropertyName = propertyName;
			DisplayName = Reflection.GetPropertyDisplayName(foundObject, propertyName);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets and sets the found object
		/// </summary>
		public object FoundObject
		{
			get
			{
				return m_FoundObject;
			}
			set
			{
				m_FoundObject = value;
				m_FoundObjectDisplayName = (value != null ? value.ToString() : string.Empty);
			}
		}

		/// <summary>
		/// Gets and sets the name of the found object to be displayed
		/// </summary>
		public string FoundObjectDisplayName
		{
			get
			{
				return m_FoundObjectDisplayName;
			}
			set
			{
				m_FoundObjectDisplayName = value;
			}
		}

		/// <summary>
		/// Gets and sets the property name of the found object
		/// </summary>
		public string PropertyName
		{
			get
			{
				return m_PropertyName;
			}
			set
			{
				m_PropertyName = value;
			}
		}

		/// <summary>
		/// Gets and sets the display name of the found object
		/// </summary>
		public string DisplayName
		{
			get
			{
				return m_DisplayName;
			}
			set
			{
				m_DisplayName = value;
			}
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return string.Format("{0}: {1}", FoundObjectDisplayName, DisplayName);
		}

		#endregion
	}

	/// <summary>
	/// Reflection utility that deals only with .Net reflection on classes and interfaces
	/// </summary>
	public static class Reflection
	{
		#region Methods

		/// <summary>
		/// Helper Filter method for determining the list of subclasses
		/// </summary>
		/// <param name="typeObj"></param>
		/// <param name="criteriaObj"></param>
		/// <returns></returns>
		private static bool InterfaceFilter(Type typeObj, Object criteriaObj)
		{
			// Compares full type names as strings, so same-named interfaces from different
			// assemblies also match.
			return typeObj.FullName == criteriaObj.ToString();
		}

		/// <summary>
		/// Gets a list of all types that implement an interface
		/// </summary>
		/// <param name="interfaceType"></param>
		/// <returns></returns>
		public static List<Type> GetInterfaceClassList(Type interfaceType)
		{
			List<Type> list = new List<Type>();

			// Only types in the interface's own assembly are scanned; implementers in other
			// assemblies are missed.
			foreach (Type currentType in Assembly.GetAssembly(interfaceType).GetTypes())
			{
				if (currentType.FindInterfaces(new TypeFilter(InterfaceFilter),
					interfaceType.FullName).Length != 0)
				{
					if (!currentType.IsAbstract)
					{
						list.Add(currentType);
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Gets a list of all types that sub class another type
		/// </summary>
		/// <param name="baseClassType"></param>
		/// <returns></returns>
		public static List<Type> GetSubClassList(Type baseClassType)
		{
			List<Type> list = new List<Type>();

			// Only the base type's own assembly is scanned, and abstract subclasses are kept.
			foreach (Type currentType in Assembly.GetAssembly(baseClassType).GetTypes())
			{
				if (currentType.IsSubclassOf(baseClassType))
				{
					list.Add(currentType);
				}
			}

			return list;
		}

		public static bool ImplementsInterface(Type classType, Type interfaceType)
		{
			// Matches by full name, as GetInterfaceClassList does, on the class itself.
			return classType.FindInterfaces(new TypeFilter(InterfaceFilter), interfaceType.FullName).Length != 0;
		}

		/// <summary>
		/// Method that returns true if a reference is found anywhere in objToSearch that reference objToFind.
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		public static bool ReferenceExists(object objToSearch, object objToFind)
		{
			return ReferenceExists(objToSearch, objToFind, true, new List<FindResult>());
		}

		/// <summary>
		/// Method that returns true if a reference is found anywhere in objToSearch that reference objToFind.
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objPropertiesToSearch">Instance of a list of properties to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		public static bool ReferenceExists(object objToSearch, List<string> objPropertiesToSearch, object objToFind)
		{
			return ReferenceExists(objToSearch, objPropertiesToSearch, objToFind, true, new List<FindResult>());
		}
		
		/// <summary>
		/// Method that returns true if a reference is found anywhere in objToSearch that reference objToFind.
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		/// <param name="includeInvisible">Indicates whether hidden references are used in the search</param>
		/// <param name="excludeResults">List of FindResults to exclude from the search</param>
		public static bool ReferenceExists(object objToSearch, object objToFind, bool includeInvisible, List<FindResult> excludeResults)
		{
			return ReferenceExists(objToSearch, null, objToFind, includeInvisible, excludeResults);
		}

		/// <summary>
		/// Method that returns true if a reference is found anywhere in objToSearch that reference objToFind.
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objPropertiesToSearch">List of properties to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		/// <param name="includeInvisible">Indicates whether hidden references are used in the search</param>
		/// <param name="excludeResults">List of FindResults to exclude from the search</param>
		public static bool ReferenceExists(object objToSearch, List<string> objPropertiesToSearch, object objToFind, bool includeInvisible, List<FindResult> excludeResults)
		{
			return FindReferences(objToSearch, objPropertiesToSearch, objToFind, includeInvisible, excludeResults, new List<object>(), false).Count > 0;
		}

		/// <summary>
		/// Method that finds all references in objToSearch of objToFind
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		public static List<FindResult> FindAllReferences(object objToSearch, object objToFind)
		{
			return FindAllReferences(objToSearch, objToFind, true, new List<FindResult>());
		}
		
		/// <summary>
		/// Method that finds all references in objToSearch of objToFind
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objPropertiesToSearch">List of properties to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		public static List<FindResult> FindAllReferences(object objToSearch, List<string> objPropertiesToSearch, object objToFind)
		{
			return FindAllReferences(objToSearch, objPropertiesToSearch, objToFind, true, new List<FindResult>());
		}

		/// <summary>
		/// Method that finds all references in objToSearch of objToFind
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		/// <param name="includeInvisible">Indicates whether hidden references are used in the search</param>
		/// <param name="excludeResults">List of FindResults to exclude from the search</param>
		public static List<FindResult> FindAllReferences(object objToSearch, object objToFind, bool includeInvisible, List<FindResult> excludeResults)
		{
			return FindAllReferences(objToSearch, null, objToFind, includeInvisible, excludeResults);
		}

		/// <summary>
		/// Method that finds all references in objToSearch of objToFind
		/// </summary>
		/// <param name="objToSearch">Instance of a class to search in</param>
		/// <param name="objPropertiesToSearch">List of properties to search in</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		/// <param name="includeInvisible">Indicates whether hidden references are used in the search</param>
		/// <param name="excludeResults">List of FindResults to exclude from the search</param>
		public static List<FindResult> FindAllReferences(object objToSearch, List<string> objPropertiesToSearch, object objToFind, bool includeInvisible, List<FindResult> excludeResults)
		{
			return FindReferences(objToSearch, objPropertiesToSearch, objToFind, includeInvisible, excludeResults, new List<object>(), true);
		}

		/// <summary>
		/// Method that finds references in objToInterrogate for objToFind
		/// </summary>
		/// <param name="objToInterrogate">Instance of a class to search in</param>
		/// <param name="propertiesToInterrogate">List of properties to search for</param>
		/// <param name="objToFind">Instance of a class to search for</param>
		/// <param name="includeInvisible">Indicates whether hidden references are used in the search</param>
		/// <param name="excludeResults">List of FindResults to exclude from the search</param>
		/// <param name="excludeObjects">List of objects to exclude from being searched for references</param>
		/// <param name="findAll">Indicates whether the method should only find a single instance.  Otherwise false will find all instance(s)</param>
		private static List<FindResult> FindReferences(object objToInterrogate, List<string> propertiesToInterrogate, object objToFind, bool includeInvisible, List<FindResult> excludeResults, List<object> excludeObjects, bool findAll)
		{
			// Depth-first walk over public properties. excludeObjects is shared across the
			// recursion and guards against cycles.
			List<FindResult> foundResults = new List<FindResult>();


			Type t = Reflection.GetType(objToInterrogate);

			// Value types, strings and other types in the System namespace are not walked. A null
			// objToInterrogate makes t null, which throws here.
			if ((t.IsClass) && (!(t.Namespace == "System") && (!excludeObjects.Contains(objToInterrogate))))
			{
				//add to exclude list to ensure object is only interrogated once
				excludeObjects.Add(objToInterrogate);

				PropertyInfo[] properties = t.GetProperties();

				//for each property that we want to interrogate
				for (int i = 0; i < properties.Length; i++)
				{
					PropertyInfo pInfo = properties[i];

					//if this property needs to be interrogated
					if (propertiesToInterrogate == null || propertiesToInterrogate.Count == 0 || propertiesToInterrogate.Contains(pInfo.Name))
					{
						//skip if result is in the exclude list
						if (excludeResults.Find(delegate(FindResult r) { return (r.FoundObject == objToInterrogate && r.PropertyName == pInfo.Name); }) == null)
						{
							bool ignore = false;

							//skip if property is marked as ignore
							object[] custAttribs = pInfo.GetCustomAttributes(typeof(ReflectionIgnore), false);

							if (custAttribs.Length != 0)
							{
								// Only the first ReflectionIgnore attribute is read, and only
								// declared on this property, not inherited.
								ignore = (custAttribs.GetValue(0) as ReflectionIgnore).Ignore;
							}

							//skip if property is not browsable
							if (!ignore &&!includeInvisible)
							{
								custAttribs = pInfo.GetCustomAttributes(typeof(BrowsableAttribute), false);

								if (custAttribs.Length != 0)
								{
									//if property is marked as browsable = false, let us know we should skip it!
									ignore = !(custAttribs.GetValue(0) as BrowsableAttribute).Browsable;
								}
							}

							if (!ignore)
							{
								try
								{
									// Indexed properties throw here; the empty catch then skips
									// them, just as it skips a null value that fails at Equals.
									object propValue = pInfo.GetValue(objToInterrogate, null);

									// Uses Equals, not reference equality, so a type that
									// overrides Equals can match an object that is a different
									// instance.
									if (propValue.Equals(objToFind))
									{
										foundResults.Add(new FindResult(objToInterrogate, pInfo.Name));
									}
									else if (propValue is IList && !excludeObjects.Contains(propValue))
									{
										foreach (object currentObj in (propValue as IList))
										{
											// Null list items are skipped.
											if (currentObj == null)
											{
												continue;
											}

											if (currentObj.Equals(objToFind))
											{
												foundResults.Add(new FindResult(objToInterrogate, pInfo.Name));
											}
											else
											{
												foundResults.AddRange(FindReferences(currentObj, null, objToFind, includeInvisible, excludeResults, excludeObjects, findAll));
											}

											//when not findall we want to break since we found one!
											if (!findAll && foundResults.Count > 0)
											{
												break;
											}
										}
									}
									else
									{
										foundResults.AddRange(FindReferences(propValue, null, objToFind, includeInvisible, excludeResults, excludeObjects, findAll));
									}

									//when not findall we want to break since we found one!
									if (!findAll && foundResults.Count > 0)
									{
										break;
									}
								}
								catch
								{
									//we should never get here!  if we do the assumption is "SOME" property failed to be evaluated!
								}
							}
						}
					}
				}
			}

			return foundResults;
		}

		/// <summary>
		/// Gets the display name for a property
		/// </summary>
		/// <param name="obj">Class instance to retrieve the display name for</param>
		/// <param name="propertyName">Property name to retrieve the display name for</param>
		public static string GetPropertyDisplayName(object obj, string propertyName)
		{
			string propertyDisplayName = propertyName;

			try
			{
				// Inherited DisplayName attributes count; a missing property or a null obj falls
				// back to the plain property name.
				Object[] customAttributes = GetType(obj).GetProperty(propertyName).GetCustomAttributes(typeof(DisplayNameAttribute), true);

				if (customAttributes.Length != 0)
				{
					propertyDisplayName = (customAttributes.GetValue(0) as DisplayNameAttribute).DisplayName;
				}
			}
			catch
			{
				//if something goes wrong, let us defer back to property name for display name
			}

			return propertyDisplayName;
		}

		/// <summary>
		/// Gets the true type of the object (NOT the runtime type).
		/// Thus, if obj is a proxy we defer back to BaseType since Proxy means the object is being observed/substituted by the runtime.
		/// This should not be a concern with the rest of the framework.
		/// </summary>
		/// <param name="obj">Object to retrieve the type information for</param>
		public static Type GetType(object obj)
		{
			if (obj != null)
			{
				Type type = obj.GetType();

				// Any type whose assembly full name contains "Proxy" is treated as a proxy and its
				// base type is used instead.
				if (type.Assembly.FullName.Contains("Proxy"))
				{
					type = type.BaseType;
				}

				return type;
			}

			return null;
		}

		#endregion
	}
}
