/*
 * Two string-carrying attributes: one for classes stores a controller name, one for methods stores
 * a route template. Each value is set only in the constructor and is read-only afterwards.
 */
using System;

namespace Sysato.DynamicControllerGeneration
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ControllerNameAttribute : Attribute
    {
        public string ControllerName { get; }

        public ControllerNameAttribute(string controllerName)
        {
            ControllerName = controllerName;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RouteAttribute : Attribute
    {
        public string Template { get; }

        public RouteAttribute(string template)
        {
            Template = template;
        }
    }
}
