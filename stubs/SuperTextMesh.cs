// Stand-in for the paid text mesh (SuperTextMesh): does no layout; the scene gives its laid-out characters.
using System.Collections.Generic;
using STMTools.Links;
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
    /// <summary>
    /// Character boxes in this transform's space, each with the link it belongs to.
    /// </summary>
    public List<CharInfo> characters = new List<CharInfo>();

    public Transform t => transform;
}
