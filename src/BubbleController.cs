/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;
public class BubbleController : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
