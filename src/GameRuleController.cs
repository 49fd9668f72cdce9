using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HyperCasual;

/// <summary>
/// Starts a round: the countdown, then the game. Drives every living character of the round, the
/// player's included, each physics step.
/// </summary>
public class GameRuleController : SingletonMonoBehaviour<GameRuleController>
{
    [SerializeField] private BallHolderController player = null;
    [SerializeField] private List<BallHolderController> characters = new List<BallHolderController>();
    [SerializeField] private float countDownSec = 3.0f;

    /// <summary>The player's character, whom the computer characters chase.</summary>
    public BallHolderController Player => player;

    private void Start()
    {
        StateManager.Instance.ChangeState(StateManager.CountDown);
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(countDownSec);
        StateManager.Instance.ChangeState(StateManager.InGame);
    }

    private void FixedUpdate()
    {
        foreach (var character in characters)
        {
            if (!character.isDead)
            {
                character._FixedUpdate();
            }
        }
    }
}
