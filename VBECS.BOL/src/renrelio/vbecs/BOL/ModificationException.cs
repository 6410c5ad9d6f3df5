/*
 * Pairs a modify business rule with the exception report raised for it; both are fixed at
 * construction and settable afterward only by subclasses.
 */
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
    public class ModificationException
    {
        public ModificationException(ModifyBusinessRule rule, ExceptionReport report)
        {
            this.BusinessRule = rule;
            this.ExceptionReport = report;
        }
        public ModifyBusinessRule BusinessRule { get; protected set; }
        public ExceptionReport ExceptionReport { get; protected set; }
    }
}
