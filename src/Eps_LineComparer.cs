/*
 * Sorts Eps_Line values by position rather than drawing direction: each line is first oriented by
 * its x values, or by its y values when the x values tie, and the two are then compared endpoint
 * by endpoint. Null lines sort after all non-null ones.
 */
using System.Collections.Generic;

namespace DraviLix
{
    public class Eps_LineComparer : IComparer<Eps_Line>
    {
        #region IComparer Members
        int IComparer<Eps_Line>.Compare(Eps_Line first, Eps_Line second)
        {
            Eps_Line a = null;
            Eps_Line b = null;
            int c = 0;

            if (first != null)
            {
                if (second != null)
                {
                    // Keep first when its start x is lower, or when x ties and its start y is
                    // lower; otherwise use its Reverse(). For example, a line from (5,1) to (2,3)
                    // is taken reversed.
                    if (first.StartPnt.x < first.EndPnt.x)
                    {
                        a = first;
                    }
                    else if (first.StartPnt.x > first.EndPnt.x)
                    {
                        a = first.Reverse();
                    }
                    else if (first.StartPnt.y < first.EndPnt.y)
                    {
                        a = first;
                    }
                    else
                    {
                        a = first.Reverse();
                    }

                    if (second.StartPnt.x < second.EndPnt.x)
                    {
                        b = second;
                    }
                    else if (second.StartPnt.x > second.EndPnt.x)
                    {
                        b = second.Reverse();
                    }
                    else if (second.StartPnt.y < second.EndPnt.y)
                    {
                        b = second;
                    }
                    else
                    {
                        b = second.Reverse();
                    }

                    // Lexicographic order: start x, then start y, then end x, then end y, with
                    // each step run only on a tie.
                    c = a.StartPnt.x.CompareTo(b.StartPnt.x);
                    if (c == 0)
                    {
                        c = a.StartPnt.y.CompareTo(b.StartPnt.y);
                        if (c == 0)
                        {
                            c = a.EndPnt.x.CompareTo(b.EndPnt.x);
                            if (c == 0)
                            {
                                c = a.EndPnt.y.CompareTo(b.EndPnt.y);
                            }
                        }
                    }
                }
                else
                {
                    // A non-null first against a null second gives -1, which puts nulls last; two
                    // nulls fall through to 0.
                    c = -1;
                }
            }
            else if (second != null)
            {
                c = 1;
            }

            return c;
        }
        #endregion
    }
}
