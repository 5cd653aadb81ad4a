using UnityEngine;

/// <summary>
/// Holds the knives left in the level; BunkerController throws only while it is above 0, and each
/// knife that ends takes one.
/// </summary>
public class GameController : MonoBehaviour
{
    public int BulletCount;
}
