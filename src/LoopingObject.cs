/*
 * Scrolls a background layer endlessly by recycling tiles. OnEnable collects the child
 * SpriteRenderers. Duplicate clones this whole object one tile width to the right and one to the
 * left, giving three copies side by side. Update moves the first child sprite forward three tile
 * widths once it has left the camera's view. xOffset shortens each step slightly so neighbouring
 * tiles overlap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoopingObject : MonoBehaviour
{
    private Vector2 direction = new Vector2(-1, 0);

    private List<SpriteRenderer> backgroundPart;

    private Vector2 repeatableSize;

    private float xOffset = 0.02f;

    private void OnEnable()
    {
        backgroundPart = new List<SpriteRenderer>();
        
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);

            SpriteRenderer rend = child.GetComponent<SpriteRenderer>();
            if (rend != null)
            {
                backgroundPart.Add(rend);
            }
        }

        if (backgroundPart.Count == 0)
        {
            Debug.LogError("Nothing to scroll!");
        }
    }

    public void Duplicate()
    {
        var first = backgroundPart.FirstOrDefault();

        var pos = transform.position;
        // The step is the tile width minus the overlap. For a 20-unit sprite the first clone lands
        // at x + 19.98, and the next step moves back twice that, to x - 19.98.
        pos.x += first.bounds.size.x - xOffset;
        var newTile = Instantiate(gameObject, pos, Quaternion.identity);
        newTile.transform.parent = transform.parent;
        
        pos.x -= (first.bounds.size.x - xOffset) * 2;
        newTile = Instantiate(gameObject, pos, Quaternion.identity);
        newTile.transform.parent = transform.parent;
    }

    void Update()
    {
        // The depth from the camera to this layer along z, so the viewport edges are measured at
        // the layer's own distance.
        float distance = (transform.position - Camera.main.transform.position).z;
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance)).x;
        
		Vector3 targetLeft = Vector3.zero;
		Vector3 targetRight = Vector3.zero;
        
        // For leftward scrolling the threshold is the viewport's right edge. The visibility test
        // below is what holds the shift back while the tile is still on screen.
        if (direction.x < 0) {
            targetLeft.x = rightBorder;
            targetRight.x = leftBorder;
        }

        bool shouldShift = false;

        var firstChildInLine = backgroundPart.FirstOrDefault();

        if ((direction.x < 0 && firstChildInLine.transform.position.x < targetLeft.x)
            || (direction.x > 0 && firstChildInLine.transform.position.x > targetLeft.x))
        {
            shouldShift = true;
        }

        if (shouldShift && !firstChildInLine.IsVisibleFrom(Camera.main))
        {
            var pos = firstChildInLine.transform.position;
            // Jumping three tile widths, minus the overlap, matches the three copies laid out by
            // Duplicate. For example, a 20-unit tile at -25 moves to -25 + 59.94 = 34.94.
            pos.x += (firstChildInLine.bounds.size.x - xOffset) * 3;
            firstChildInLine.transform.position = pos;
        }
    }
}
