/*
 * Static movement helpers for monsters. The faceTo overloads mirror a transform by setting an x
 * local scale through tre. moveTo steps a Rigidbody2D horizontally toward a point and reports the
 * direction taken. randomMove drives horizontal velocity and animation from a direction that is
 * re-rolled whenever a timer fires.
 */
using UnityEngine;

public class MonsterHelper
{
    /// <summary>
    /// Only -1 and 1 change the scale, to direction times scale (-1 with scale 2 gives -2); 0 or
    /// any other value leaves it unchanged.
    /// </summary>
    public static void faceTo(Transform transform, int direction, float scale = 1)
    {
        tre.Set(transform);
        switch (direction)
        {
            case -1:
                tre.xLocalScale = direction * scale;//⏹方向
                break;
            case 0:
                break;
            case 1:
                tre.xLocalScale = direction * scale;//▶方向
                break;
        }
    }

    public static void faceTo(Transform transform, Transform target, float scale = 1)
    {
        tre.Set(transform);
        // Equal x positions count as facing right.
        if (transform.position.x > target.position.x)
        {
            tre.xLocalScale = -1 * scale;//⏹方向
        }
        else
        {
            tre.xLocalScale = 1 * scale;//▶方向
        }
    }

    //回傳1 東邊 回傳-1 西邊 回傳0到了
    public static float moveTo(Rigidbody2D rigidbody2D, Vector2 target, float timeDelta, float nearStop = .5f, float speed = 1)
    {
        // When the body is already within nearStop of target.x on either side, nothing moves and 0
        // is returned; with target 10 and nearStop .5, x 9.7 stops.
        if (Range.In(target.x - nearStop, rigidbody2D.position.x, target.x + nearStop))
        {
            return 0;
        }

        // MoveTowards never overshoots and y is kept: x 5, target 10, speed 2, timeDelta .5 gives
        // x 6 and returns 1.
        float x = Mathf.MoveTowards(rigidbody2D.position.x, target.x, speed * timeDelta);
        if (rigidbody2D.position.x > target.x)
        {
            rigidbody2D.MovePosition(new Vector2(x, rigidbody2D.position.y));
            return -1;
        }
        else if (rigidbody2D.position.x < target.x)
        {
            rigidbody2D.MovePosition(new Vector2(x, rigidbody2D.position.y));

            return 1;
        }

        return 0;
    }



    /// <summary>
    /// The direction is passed by ref so the caller holds it between calls, and it changes only on
    /// frames when the timer triggers. Vertical velocity is always preserved.
    /// </summary>
    public static void randomMove(Trigger.Time randomMoveTimer, ref int randomMoveDirection, Rigidbody2D rigidbody2D, Animator animator, string noMoveAnimatorName = "stand", string moveAnimatorName = "walk", float speed = 1)
    {
        if (randomMoveTimer.Trigger())
        {
            randomMoveDirection = stochastic.Value(-1, 1);
        }
        // Direction 0 plays noMoveAnimatorName; -1 and 1 play moveAnimatorName.
        switch (randomMoveDirection)
        {
            case -1:
                rigidbody2D.velocity = new Vector2(-speed, rigidbody2D.velocity.y);
                animator.Play(moveAnimatorName);
                break;
            case 0:
                rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
                animator.Play(noMoveAnimatorName);
                break;
            case 1:
                rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
                animator.Play(moveAnimatorName);
                break;
        }
    }
}
