// Stand-in for the host's API: picking in the active view, answered through the host's prompts
// (HostPrompts): a point as "x y z", elements by id. An empty answer or the end of input cancels
// the pick as Escape does in the host.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Element,
    }

    public class Selection : System.IDisposable
    {
        private readonly Document m_Document;

        internal Selection(Document document)
        {
            m_Document = document;
        }

        public XYZ PickPoint(string statusPrompt)
        {
            while (true)
            {
                string[] words = Answer("Pick a point (x y z): " + statusPrompt);
                double[] xyz = new double[3];
                if (words.Length >= 2 && words.Length <= 3
                    && words.Select((w, i) => double.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i])).All(ok => ok))
                    return new XYZ(xyz[0], xyz[1], xyz[2]);
                HostPrompts.Say("Not a point.");
            }
        }

        public Reference PickObject(ObjectType objectType, string statusPrompt)
        {
            while (true)
            {
                IList<Element> picked = Elements(Answer("Pick an element (id): " + statusPrompt));
                if (picked != null && picked.Count == 1)
                    return new Reference(picked[0]);
                HostPrompts.Say("Not one element of the model.");
            }
        }

        public IList<Element> PickElementsByRectangle(string statusPrompt)
        {
            while (true)
            {
                IList<Element> picked = Elements(Answer("Pick elements by rectangle (ids): " + statusPrompt));
                if (picked != null)
                    return picked;
                HostPrompts.Say("Not elements of the model.");
            }
        }

        public void Dispose()
        {
        }

        /// <summary>The answer's words; an empty answer or the end of input cancels.</summary>
        private static string[] Answer(string prompt)
        {
            string answer = HostPrompts.Ask(prompt);
            string[] words = (answer ?? "").Split(new[] { ' ', ',', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                throw new OperationCanceledException("The user cancelled the pick.");
            return words;
        }

        /// <summary>The elements of the model the ids name, or null if one is not an element.</summary>
        private IList<Element> Elements(string[] ids)
        {
            var elements = new List<Element>();
            foreach (string id in ids)
            {
                int n;
                Element element = int.TryParse(id, out n) ? m_Document.GetElement(new ElementId(n)) : null;
                if (element == null)
                    return null;
                elements.Add(element);
            }
            return elements;
        }
    }
}
