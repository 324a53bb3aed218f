// Stand-in for the operator's Britetro.ServiceSDK query-string helper: the scripts build the query of each
// web-service call ("<Name>.britetro?a=1&b=2") from a list of name/value parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Britetro.ServiceSDK.Data
{
    public class Parameter
    {
        public string Name;
        public string Value;

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}

namespace Britetro.ServiceSDK.Common
{
    using Britetro.ServiceSDK.Data;

    public static class ParameterUtils
    {
        public static string GetParamesQuery(List<Parameter> parameters)
        {
            return string.Join("&", parameters.Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }
    }
}
