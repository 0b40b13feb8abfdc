// Stands in for the Unity engine's physics: 2D bodies with gravity, box colliders, solid floors,
// trigger events and raycasts, and a 3D body that moves by its velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public float mass = 1;

    public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    public Vector2 offset;

    Vector2 Scale => new(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
    internal Vector2 Min => (Vector2)transform.position + (offset - size / 2) * Scale;
    internal Vector2 Max => (Vector2)transform.position + (offset + size / 2) * Scale;
    internal bool Overlaps(BoxCollider2D o) => Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y;
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public float distance;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics2D
{
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

    internal static void Step()
    {
        float dt = Time.fixedDeltaTime;
        BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            // Gravity is a fixed 9.81 downward times gravityScale here, where Unity reads it from
            // Physics2D.gravity.
            body.velocity.y -= 9.81f * body.gravityScale * dt;
            body.transform.position += (Vector3)(body.velocity * dt);
            // Only solid boxes on objects without a Rigidbody2D push a body out, so two bodies
            // pass through each other, unlike Unity.
            foreach (BoxCollider2D box in body.gameObject.components.OfType<BoxCollider2D>().Where(b => !b.isTrigger))
                foreach (BoxCollider2D wall in boxes.Where(w => !w.isTrigger && w.GetComponent<Rigidbody2D>() == null && w.Overlaps(box)))
                    PushOut(body, box, wall);
        }
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            body.transform.position += body.velocity * dt;

        // OnTriggerEnter2D goes to both once, when a pair with a trigger starts to overlap.
        var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        for (int i = 0; i < boxes.Length; i++)
            for (int j = i + 1; j < boxes.Length; j++)
            {
                BoxCollider2D a = boxes[i], b = boxes[j];
                // Unity sends trigger messages only when one of the pair has a Rigidbody2D, and
                // also sends Stay and Exit; this stub sends only Enter, for any overlapping pair.
                if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Engine.SendToAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendToAll(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
        touching = now;
    }

    // Moves the body out of a solid the shorter way and stops it on that axis.
    static void PushOut(Rigidbody2D body, BoxCollider2D box, BoxCollider2D wall)
    {
        float left = box.Max.x - wall.Min.x, right = wall.Max.x - box.Min.x, down = box.Max.y - wall.Min.y, up = wall.Max.y - box.Min.y;
        float dx = left < right ? -left : right, dy = down < up ? -down : up;
        bool sideways = Math.Abs(dx) < Math.Abs(dy);
        body.transform.position += sideways ? new Vector3(dx, 0) : new Vector3(0, dy);
        if (sideways)
            body.velocity.x = 0;
        else
            body.velocity.y = 0;
    }

    // The nearest collider on the mask's layers that the ray meets within distance.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        var hit = new RaycastHit2D { distance = distance };
        foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
        {
            float near = 0, far = hit.distance;
            for (int k = 0; k < 2; k++)
            {
                float t1 = (box.Min[k] - origin[k]) / direction[k], t2 = (box.Max[k] - origin[k]) / direction[k];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near <= far)
                hit = new RaycastHit2D { collider = box, distance = near };
        }
        return hit;
    }
}

public enum ForceMode { VelocityChange = 2 }

public class Rigidbody : Component
{
    public Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}
