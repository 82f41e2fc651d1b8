/*
 * Formats a non-negative int with a dot before each group of three digits from the right: 1234567
 * gives 1.234.567, and 0 gives 0 because the loop runs once.
 */
using UnityEngine;

public class DotString : SingletonBehaviour<DotString> 
{

public static string Convert(int number)
{
    string output = string.Empty;
    int repeat = 0;
    do {
        if(repeat++ == 3) {
            repeat = 1;
            output = output.Insert(0, ".");
        }
        output = output.Insert(0, (number % 10).ToString("F0"));
        number -= number % 10;
        number /= 10;
    } while(number > 0);
    return output;
}
}
