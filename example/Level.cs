// The host's driving scenes: Playarea (map 1) and main (maps 2 and 3).
using UnityEngine;

public static partial class Scenes
{
    static void BuildLevel(int map)
    {
    }
}
