using Obmelia.Movement;
using Obmelia.PlayScene;
using UnityEngine;

// Moves a figure: where it is, which way it faces and the axes it may move along
public class UnitController
{
    public readonly Transform Transform;
    public Direction Facedir = Direction.Right;
    public MoveableAxis MoveableAxis0 = MoveableAxis.X;

    public UnitController(Transform transform) => Transform = transform;

    // goes to the point (x, y) on the allowed axes
    public void Translate(Vector2 point)
    {
        // Lock keeps the figure where it is.
        if (MoveableAxis0 == MoveableAxis.Lock) return;
        var position = Transform.position;
        // z is always kept; y follows the point only on XY, so X moves the figure sideways only.
        Transform.position = new Vector3(point.x, MoveableAxis0 == MoveableAxis.XY ? point.y : position.y, position.z);
    }
}
