// Stand-in for the UI kit's UIGrid: only marks a page of items (the scripts message its object).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
