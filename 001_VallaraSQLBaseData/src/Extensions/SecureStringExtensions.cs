using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Vallara.SQLBase.Data.Extensions {
	internal static class SecureStringExtensions {
		/// <summary>Takes a SecureString object and turns it into its string representation</summary>
		/// <param name="source">The SecureString object to convert</param>
		/// <returns>A string with the contents of the SecureString object</returns>
		public static String GetString(this SecureString source) {
			if(source == null) {
				return null;
			}
			String result = null;
			Int32 length = source.Length;
			IntPtr pointer = IntPtr.Zero;
			// The buffer is sized from Length, so only that many characters are copied, never the
			// terminator of the BSTR.
			char[] chars = new char[length];
			try {
				// The unmanaged BSTR holds plain text and is zeroed and freed in finally, even
				// when the copy fails.
				pointer = Marshal.SecureStringToBSTR(source);
				Marshal.Copy(pointer, chars, 0, length);
				result = new String(chars);
			} finally {
				if(pointer != IntPtr.Zero) {
					Marshal.ZeroFreeBSTR(pointer);
				}
			}
			return result;
		}
		
		/// <summary>Sets information into a SecureString object from a string</summary>
		/// <param name="source">The SecureString object</param>
		/// <param name="value">The string value to convert</param>
		public static SecureString SetString(this SecureString source, String value) {
			if(source == null) {
				return source;
			}
			// Existing content is cleared first, so null or empty input leaves an empty
			// SecureString rather than the old value.
			source.Clear();
			if(!String.IsNullOrEmpty(value)) {
				foreach(char c in value.ToCharArray()) {
					source.AppendChar(c);
				}
			}
			return source;
		}
	}
}
