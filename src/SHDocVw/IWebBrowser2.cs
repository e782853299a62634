/*
 * Declares a COM interface to a web browser object that extends IWebBrowserApp and IWebBrowser.
 * Each member is reached through the dispatch ID on its attribute.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SHDocVw {
 
	/// <summary>
	/// ComImport with this Guid binds the interface to an existing COM type, and DefaultMember
	/// marks Name as the default member.
	/// </summary>
	[ComImport, DefaultMember("Name"), Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
	public interface IWebBrowser2 : SHDocVw.IWebBrowserApp, IWebBrowser
	{
	    /// <summary>
	    /// The optional arguments are passed by reference as VARIANTs, and only URL is a BSTR.
	    /// </summary>
	    [DispId(104)]
	    void Navigate(
	      [In, MarshalAs(UnmanagedType.BStr)] string URL,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Flags,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PostData,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Headers);
	
	    [DispId(105)]
	    void Refresh2([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Level);
	
	    [DispId(-515)]
	    int HWND { get; }
	    [DispId(402)]
	    bool Visible { get; set; }
	    [DispId(407)]
	    bool FullScreen { get; set; }
	
	    /// <summary>
	    /// Unlike Navigate, the URL here is also passed by reference as a VARIANT.
	    /// </summary>
	    [DispId(500)]
	    void Navigate2(
	      [In, MarshalAs(UnmanagedType.Struct)] ref object URL,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Flags,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PostData,
	      [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Headers);
	}
}
