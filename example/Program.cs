using System;

namespace Superstition.Example
{
    // Plays the village: one command a line from standard input, and the screen after each (see README.md).
    public static class Program
    {
        public static void Main()
        {
            var village = Village.Load();
            Console.Write(village.Show());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!village.Play(line))
                {
                    Console.WriteLine("usage: wait S | toggle food|lightning|rain|heal|beer | click X Z | testclick X Z | mouse X Y");
                }
                Console.Write(village.Show());
            }
        }
    }
}
