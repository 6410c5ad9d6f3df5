/*
 * Process-wide Spring application context slot; null until some caller assigns it.
 */
using System;
using Spring.Context.Support;

namespace renrelio.vbecs.Common.DependencyInjection
{
    public class DiContext
    {
        #region Instance Accessor
        public static XmlApplicationContext AppContext { get; set; }
        #endregion
    }
}
