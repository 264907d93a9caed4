using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.transform.position = new Vector3(x, y);
        return o;
    }

    public static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject o, RigidbodyType2D type)
    {
        Rigidbody2D body = o.AddComponent<Rigidbody2D>();
        body.bodyType = type;
        return body;
    }
}
