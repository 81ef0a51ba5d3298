// Stand-in for EasyButtons' ButtonAttribute: not its code, written from the game's calls. In the
// editor it shows a method as a button in the Inspector; there is no editor here, so it only marks
// the method (with the button's name, if one is given).
using System;

namespace EasyButtons
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(string name) { Name = name; }

        /// <summary>The button's label; null means the method's name.</summary>
        public string Name { get; private set; }
    }
}
