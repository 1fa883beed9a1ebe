/*
 * Reads an n×n grid of single digits from standard input and prints it back with each cell marked
 * as a local maximum shown as X. A cell is marked only off the border and only when it is strictly
 * larger than all four neighbours.
 */
using System;
using System.Collections.Generic;
class Solution
{
    static void Main(string[] args)
    {
        // The first line is n. Each of the next n lines needs at least n digit characters, or
        // Substring or int.Parse throws.
        int count = Convert.ToInt32(Console.ReadLine());
        string[] strlist = new string[count];
        for (int i = 0; i < count; i++)
        {
            strlist[i] = Console.ReadLine();
        }

        List<int> lst = new List<int>();

        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                // Flattening: digit j of row i lands at index i * n + j. For example, row 1,
                // column 2 of a 4×4 grid is index 6.
                lst.Add(int.Parse(strlist[i].Substring(j, 1)));
            }

        }

        // a walks the flat list in step with i and j, so it always equals i * n + j.
        int a = 0;


        List<int> lstint = new List<int>();

        for (int i = 0; i < count; i++) {
            for (int j = 0; j < count; j++)
            {
                // Row and column must lie in 1..n-2, so grids smaller than 3 never mark anything.
                if ((a / count  > 0 && a / count < (count - 1)) && (a % count > 0 && a % count<count-1))
                {
                    // The neighbours above, left, right and below sit at a - n, a - 1, a + 1 and a
                    // + n. All four must be strictly smaller, so a tie with any neighbour leaves
                    // the digit unmarked.
                    if (!lstint.Contains(a - count) && !lstint.Contains(a - 1))
                    {
                        if (lst[a - count] < lst[a])
                        {
                            if (lst[a - 1] < lst[a])
                            {
                                if (lst[a + 1] < lst[a])
                                {
                                    if (lst[a + count] < lst[a])
                                    {
                                        lstint.Add(a);
                                    }
                                }
                            }
                        }
                    }
                    
                }

                a++;
                
            
            }
            
        }


        a = 0;

        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                // Contains is a linear search over the marked indexes, done once for every printed
                // cell.
                if (lstint.Contains(a))
                {
                    Console.Write("X");   
                }
                else
                {
                    Console.Write(lst[a].ToString());
                }
                a++;
            }
            Console.WriteLine();
        }
    }
}
