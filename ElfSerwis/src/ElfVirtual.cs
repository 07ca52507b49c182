using System;
using System.Runtime.InteropServices;

namespace ElfSerwis {
	internal static class ElfVirtual {
		#region Importy DLL
		/// <summary>
		/// Both imports return pointers to native strings, which the properties below convert.
		/// </summary>
		[DllImport("libelfik.dll")]
		extern static IntPtr libElfGetLastError();
		[DllImport("libelfik.dll")]
		extern static IntPtr libElfGetVersionLibrary();
		#endregion

		#region Pola read only
		/// <summary>
		/// Each read calls the library again and copies the ANSI text into a managed string, and a
		/// zero pointer yields null.
		/// </summary>
		internal static string OstatniBladBiblioteki { get { return Marshal.PtrToStringAnsi(libElfGetLastError()); } }
		internal static string WersjaBiblioteki { get { return Marshal.PtrToStringAnsi(libElfGetVersionLibrary()); } }
		#endregion
	}
}
