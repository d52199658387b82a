/*
 * Maps an enemy name to a fixed array of six stat strings. Callers get the stored array itself, so
 * writing into it changes what later GetData calls return.
 */
using UnityEngine;

public class EnemyData : MonoBehaviour
{

    /// <summary>
    /// Every enemy array holds six numeric strings in the same positional order, and whatever code
    /// parses them decides what each position means.
    /// </summary>
    private string[] ListPepperKing = {"1200", "55", "15", "391.91", "14.6", "2.88" };
    private string[] ListDumplings = {"130", "35", "2", "38", "9", "1.5"};
    private string[] ListPillow = {"140", "37", "2", "40", "10", "1.6"};
    private string[] ListBoomPepper = {"120", "50", "3", "36", "20", "2"};
    private string[] ListShoes = {"150", "39", "2", "42", "11", "1.7"};
    private string[] ListPen = {"140", "40", "3", "40", "9", "2"};

    /// <summary>
    /// Compares n exactly and case-sensitively against six names; any other value, including null,
    /// falls through to null.
    /// </summary>
    public string[] GetData(string n)
    {
        if (n == "PepperKing")
        {
            return ListPepperKing;
        }

        if (n == "Dumplings")
        {
            return ListDumplings;
        }

        if (n == "Pillow")
        {
            return ListPillow;
        }
        if (n == "BoomPepper")
        {
            return ListBoomPepper;
        }
        if (n == "Shoes")
        {
            return ListShoes;
        }
        if (n == "Pen")
        {
            return ListPen;
        }

        return null;
    }
}
