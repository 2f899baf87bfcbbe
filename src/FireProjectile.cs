/*
 * Unity component holding projectile objects, a spawn transform, a projectile number and speed.
 */
using UnityEngine;

public class FireProjectile : MonoBehaviour
{
    public GameObject[] projectiles;
    public Transform spawnPosition;
    public int currentProjectile;
    public float speed;
}
