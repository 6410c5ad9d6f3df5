using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using System;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Result of one modification rule check; callers test for AbortResponse to stop early. The
    /// setters are protected, so only subclasses fill the properties, and any they leave unset stay
    /// null or default.
    /// </summary>
    public class BaseReponse : IModifyRuleResponse
    {
        public BloodUnit TestBloodUnit { get; protected set; }
        public ExceptionType OverrideException { get; protected set; }
        public Action<IModifyRuleResponse> OverrideAction { get; protected set; }
        public StringResourceItem ErrorResource { get; protected set; }
        public ModifyBusinessRule BusinessRule { get; protected set; }
    }

    public class AbortResponse : BaseReponse
    {
        /// <summary>
        /// Holds only the error text; OverrideAction stays null, unlike in ContinueResponse and
        /// WarningResponse.
        /// </summary>
        public AbortResponse(StringResourceItem errorResource) { this.ErrorResource = errorResource; }
    }

    public class ContinueResponse : BaseReponse
    {
        /// <summary>
        /// A no-op action, so callers can invoke OverrideAction without a null check.
        /// </summary>
        public ContinueResponse() { this.OverrideAction = (a) => { }; }
    }

    public class OverrideResponse : BaseReponse
    {
        /// <summary>
        /// Keeps the caller's action together with the exception type, the unit tested and the rule
        /// that failed, so the override can be acted on later.
        /// </summary>
        public OverrideResponse(Action<IModifyRuleResponse> overrideAction, StringResourceItem errorResource, ExceptionType exception, BloodUnit testBloodUnit, ModifyBusinessRule businessRule) 
        {
            this.ErrorResource = errorResource;
            this.OverrideAction = overrideAction;
            this.OverrideException = exception;
            this.TestBloodUnit = testBloodUnit;
            this.BusinessRule = businessRule;
        }
    }

    public class WarningResponse : BaseReponse
    {
        public WarningResponse(StringResourceItem errorResource) 
        { 
            this.ErrorResource = errorResource;
            // The warning text is shown, but its action does nothing.
            this.OverrideAction = (a) => { };
        }
    }
}
