/*
 * Contract that processes named DateTime, string and int fields, each passed by ref.
 */
using System;

namespace Highscores2
{
    public interface Marshal
    {
        void Marshal(string name, ref DateTime date);
        void Marshal(string name, ref string txt);
        void Marshal(string name, ref int val);
    }
}
