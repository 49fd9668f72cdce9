/*
 * Drives an AI character that flees the player while its snowball is small and charges the player
 * once the ball is large. A large ball is fired only when the character faces the player. Each
 * decision redraws the size threshold at random, so the flee and charge choices are probabilistic.
 */
using UnityEngine;

public class AIControllerAttackPlayer : AIControllerRandomWalk
{
    protected override void UpdateAiStatus()
    {
        // Without a ball there is nothing to attack with, so the base random walk decides the
        // direction.
        if (character.heldBall == null)
        {
            base.UpdateAiStatus();
            return;
        }

        // The threshold is redrawn on every call. For example, a 2.0 ball counts as small for
        // draws above 2.0, which happens about half the time.
        if (character.heldBall.Size < Random.Range(1.5f, 2.5f))
        {
            UpdateIntervalTime = Random.Range(1.0f, 2.5f);
            // The offset runs from the player to this character, so it points away from the
            // player.
            Vector3 awayFromPlayer = input.transform.position - GameRuleController.Instance.Player.transform.position;
            if (awayFromPlayer.magnitude < 3.0f)
            {
                // The offset is not normalized, so the flee input is larger the closer the player
                // is, with a little sideways jitter.
                input.Direction = awayFromPlayer + new Vector3(Random.Range(-0.3f, 0.3f), 0, Random.Range(-0.3f, 0.3f));
            }
            else
            {
                base.UpdateAiStatus();
            }
        }
        else
        {
            // Chasing re-aims every 0.1 to 0.7 s. However, ThoughtShooting runs right after this
            // and may overwrite the interval with 1.0 to 2.5 s.
            UpdateIntervalTime = Random.Range(0.1f, 0.7f);
            var playerDir = GameRuleController.Instance.Player.transform.position - input.transform.position;
            playerDir.y = 0;
            playerDir=playerDir.normalized;
            input.Direction = playerDir;
        }
    }
    
    protected override void ThoughtShooting()
    {
        if (character?.heldBall == null)
        {
            return;
        }
        // This draws a fresh threshold, independent of the one in UpdateAiStatus, so a character
        // can chase with a ball and still not shoot it.
        if(character.heldBall.Size < Random.Range(1.5f, 2.5f))
        {
            return;
        }

        // The Y difference is kept here, so height between the two characters lowers the facing
        // score.
        var direction = (GameRuleController.Instance.Player.transform.position - input.transform.position).normalized;
        var facing = Vector3.Dot(direction, input.transform.forward);
        // A dot product above 0.95 means the character faces within roughly 18 degrees of the
        // player.
        if (facing > 0.95f)
        {
            character.Shoot();
        }
        UpdateIntervalTime = Random.Range(1.0f, 2.5f);            
    }
}
