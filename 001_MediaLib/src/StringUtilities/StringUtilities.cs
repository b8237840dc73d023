/*
 * Defining TRACE here makes the Trace.WriteLine call below compile in. StringConvertorBase keeps
 * lists of native pointers that InternalCleanUp releases, either on Dispose or from the finalizer
 * when Dispose was never called, and the finalizer path also writes a trace line. StringConvertor
 * exposes the string it holds.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;

namespace StringUtilities
{
    ///
    internal abstract partial class StringConvertorBase : IDisposable {

        /// <summary>
        /// InternalInit creates both lists empty in the constructor, so they exist before any
        /// derived code runs.
        /// </summary>
        protected List<IntPtr> m_vec_hglobal ;
        protected List<IntPtr> m_vec_bstr ;

        protected StringConvertorBase () { InternalInit () ; }

        ~StringConvertorBase () { Dispose (false) ; }

        protected void InternalInit () {
            m_vec_hglobal = new List<IntPtr> () ;
            m_vec_bstr = new List<IntPtr> () ;
        }

        private void FinalizeCleanUp () {
            InternalCleanUp () ;
            Trace.WriteLine ("Finalizer should not have got called") ;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose (bool bDisposing) {
            if (bDisposing) {
                InternalCleanUp () ;
            }
            else {
                FinalizeCleanUp () ;
            }
        }

        public void Dispose () {
           Dispose (true) ;
           System.GC.SuppressFinalize (this) ;
        }

    }
    ///

    ///
    internal class StringConvertor : StringConvertorBase {

        protected string m_String ;

        public override string ToString () {
            return m_String ;
        }

        public string op_Implicit()
        {
            return m_String ;
        }

        /// <summary>
        /// Returns a new array on each read and throws if m_String is null.
        /// </summary>
        public char[] CharArray {
            get {
                return m_String.ToCharArray () ;
            }
        }

    }
    ///
}
