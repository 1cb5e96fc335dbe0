// Stand-in for Unity's UI text (UnityEngine.UI.Text) and, in place of the renderer, the console:
// setting a Text's text writes it there, so a person sees what the screen would show.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                Console.WriteLine("[" + gameObject.name + "] " + value);
            }
        }
    }
}
