// Stand-in for the Cardboard SDK: the head rotation, set by the host as the head tracker would.
using UnityEngine;

public class Cardboard
{
    public static Cardboard SDK = new Cardboard();
    public Quaternion HeadRotation = Quaternion.Euler(new Vector3(0, 0, 0));
}
