/*
 * MonoBehaviour with an empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {

    }
}
