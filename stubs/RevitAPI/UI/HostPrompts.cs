// Stand-in for the host's API: the host's own prompts (picks, task dialogs) asked on the console.
// Not a type of the host: the stand-in's one queue of answers (README.md). RevitHost reads answers
// from standard input, tests put them in the queue; each prompt is printed as a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.UI
{
    public static class HostPrompts
    {
        private static readonly Queue<string> s_Answers = new Queue<string>();

        /// <summary>Where answers are read once the queue is empty (RevitHost: standard input).</summary>
        public static TextReader Input { get; set; }

        /// <summary>Answers for the next prompts, one an answer, in order.</summary>
        public static void Enqueue(params string[] answers)
        {
            foreach (string answer in answers)
                s_Answers.Enqueue(answer);
        }

        /// <summary>The answers not asked for yet.</summary>
        public static int Count => s_Answers.Count;

        public static void Clear() => s_Answers.Clear();

        /// <summary>Prints a line of the host's.</summary>
        internal static void Say(string text)
        {
            Console.WriteLine("[host] " + text);
        }

        /// <summary>Prints the prompt and gives the next answer, or null at the end of input.</summary>
        internal static string Ask(string prompt)
        {
            Say(prompt);
            string answer = s_Answers.Count > 0 ? s_Answers.Dequeue() : Input?.ReadLine();
            if (answer != null && (Input == null || Console.IsInputRedirected))
                Console.WriteLine("[host] > " + answer);
            return answer;
        }
    }
}
