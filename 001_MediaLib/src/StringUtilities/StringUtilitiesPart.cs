using System;
using System.Runtime.InteropServices;

namespace StringUtilities
{
    internal abstract partial class StringConvertorBase
    {
        /// <summary>Frees every native string handed out and forgets them.</summary>
        protected void InternalCleanUp () {
            foreach (IntPtr p in m_vec_hglobal) Marshal.FreeHGlobal (p) ;
            foreach (IntPtr p in m_vec_bstr) Marshal.FreeBSTR (p) ;
            m_vec_hglobal.Clear () ;
            m_vec_bstr.Clear () ;
        }
    }
}
