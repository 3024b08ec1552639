/*
 * Adds two helpers: a list lookup that falls back to comparing one regex group when the exact
 * string is absent, and an assembly version reader that prefers the file version.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;

namespace Vallara.SQLBase.Data.Extensions {
	/// <summary>
	/// Extensions for lists and assemblies
	/// </summary>
	public static class ClassExtensions {
		/// <summary>
		/// An exact match always wins. Only when there is none, a regex is given and the item
		/// itself matches does it return the first entry whose group equals the item's. For
		/// example, with ["a1","b2"], item "c2" and regex @"\d", both groups give "2", so the
		/// result is 1. Otherwise the result is -1.
		/// </summary>
		public static int IndexOfRegex(this List<string> list, string item, string regex = null, int matchgroup = 0) {
			Int32 index = list.IndexOf(item);
			if(index < 0 && regex != null && Regex.IsMatch(item, regex)) {
				for(int i=0;i<list.Count;i++) {
					if(Regex.IsMatch(list[i], regex) && Regex.Match(list[i], regex).Groups[matchgroup].Value == Regex.Match(item, regex).Groups[matchgroup].Value) {
						return i;
					}
				}
			}
			return index;
		}
		
		public static System.Version GetFileVersion(this Assembly assembly) {
			AssemblyFileVersionAttribute assemblyFileVersionAttribute =  assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false).OfType<AssemblyFileVersionAttribute>().FirstOrDefault();
			if(assemblyFileVersionAttribute != null) {
				// This throws if the attribute text is not a dotted numeric version. The
				// assembly-name version is used only when the attribute is absent.
				return new System.Version(assemblyFileVersionAttribute.Version);
			}
			return assembly.GetName().Version;
		}
	}
}
