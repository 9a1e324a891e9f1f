/*
 * Holds the result of one sprite slice: the object that was cut, the world points where the cut
 * entered and left it, and the pieces it produced.
 */
using System.Collections.Generic;
using UnityEngine;

using Random = System.Random;

/// <summary>
/// Contains properties normally needed for slice handling.
/// </summary>
public class SpriteSlicer2DSliceInfo
{
    /// <summary>
    /// Gets or sets the object that was sliced.
    /// </summary>
    /// <value>
    /// The sliced object.
    /// </value>
    public GameObject SlicedObject
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the position where the sliced began.
    /// </summary>
    /// <value>
    /// The slice enter world position.
    /// </value>
    public Vector2 SliceEnterWorldPosition
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the position where the sliced ended.
    /// </summary>
    /// <value>
    /// The slice exit world position.
    /// </value>
    public Vector2 SliceExitWorldPosition
    {
        get;
        set;
    }

    /// <summary>
    /// Starts as an empty list, so ChildObjects is not null unless a caller assigns null. The
    /// setter stores the given list reference itself rather than a copy.
    /// </summary>
    private List<GameObject> m_ChildObjects = new List<GameObject>();

    /// <summary>
    /// Gets or sets the child objects that exist after a slice.
    /// </summary>
    /// <value>
    /// The child objects.
    /// </value>
    public List<GameObject> ChildObjects
    {
        get
        {
            return m_ChildObjects;
        }
        set
        {
            m_ChildObjects = value;
        }
    }
}
