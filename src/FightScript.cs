using UnityEngine;
using Assets.Scripts.EntityControllers;

/// <summary>
/// Tracks rounds and wins, scores a round on the first death reported, and decides between a new
/// round and a victory.
/// </summary>
public class FightScript : MonoBehaviour {

    /// <summary>
    /// Referência para o script SceneScript
    /// </summary>
    public SceneScript scene;

    /// <summary>
    /// Valor máximo de Rodadas
    /// </summary>
    private int round_count;
    /// <summary>
    /// Se o Round terminou ou não
    /// </summary>
    private bool roundEnded;

    /// <summary>
    /// Referência ao jogador 1
    /// </summary>
    private INamedEntity player_1;
    /// <summary>
    /// Referência ao jogador 2
    /// </summary>
    private INamedEntity player_2;

    /// <summary>
    /// Vitórias do Jogador 1
    /// </summary>
    private WinTracker p1_tracker;
    /// <summary>
    /// Vitórias do Jogador 2
    /// </summary>
    private WinTracker p2_tracker;

    /// <summary>
    /// Tokens de vitória do Jogador 1
    /// </summary>
    private int player_1_wins;
    /// <summary>
    /// Tokens de vitória do Jogador 2
    /// </summary>
    private int player_2_wins;

    public int current_round { get; private set; }

    private ArenaFlowScript flow;
    /// <summary>
    /// Reinicia partida
    /// </summary>
    public void restartBattle()
    {
        scene.hideMenu();

        current_round = 0;

        player_1_wins = 0;
        player_2_wins = 0;

        if (p1_tracker != null)
        {
            p1_tracker.reset();
        }

        if (p2_tracker != null)
        {
            p2_tracker.reset();
        }
    }

    /// <summary>
    /// rounds is the match length; winning takes more than half of it.
    /// </summary>
    public void initializeBattle(int rounds, WinTracker p1_tracker, WinTracker p2_tracker)
    {
        scene.hideMenu();

        this.p1_tracker = p1_tracker;
        this.p2_tracker = p2_tracker;

        player_1_wins = 0;
        player_2_wins = 0;
        if (p1_tracker != null)
        {
            p1_tracker.reset();
        }

        if (p2_tracker != null)
        {
            p2_tracker.reset();
        }

        current_round = 0;
        round_count = rounds;
    }

    /// <summary>
    /// Must run at the start of each round: it clears roundEnded, which otherwise drops every later
    /// death.
    /// </summary>
    public void initializeRound(INamedEntity p1, INamedEntity p2)
    {
        current_round++;
        roundEnded = false;

        player_1 = p1;
        player_2 = p2;

        flow = FindObjectOfType<ArenaFlowScript>();
    }

    /// <summary>
    /// Informa ao Script que um jogador foi morto, e define a vitória do próximo jogador(lógica implícita é que o jogador 1 é I e o 2 é II)(até agr)
    /// </summary>
    /// <param name="entity"></param>
    public void playerDied(BaseEntity entity)
    {
        if (flow == null)
        {
            Debug.Log("Flow not set, attempting to find it.");
            flow = FindObjectOfType<ArenaFlowScript>();
        }

        // Only the first death of a round scores; the second fighter dying after that is ignored.
        if (roundEnded)
        {
            return;
        }
        roundEnded = true;

        // A fighter with index 1 dying is a win for player 2 and the other way round; any other
        // index ends the round without scoring.
        switch (entity.index)
        {
            case 1:
                playerTwoWin();
                break;

            case 2:
                playerOneWin();
                break;
        }
    }

    /// <summary>
    /// Chama o próximo round e informa que o player 1 ganhou
    /// </summary>
    private void playerOneWin()
    {
        player_1_wins++;
        if (p1_tracker != null)
        {
            p1_tracker.addToken();
        }
        else
        {
            Debug.Log("No win tracker present for p1, ignoring.");
        }
        if (flow != null)
        {
            flow.endRound(player_1);
        }
        else
        {
            Debug.Log("Arena flow was not set, cannot perform ending procedure, scipping to next round.");
            // Without an arena flow the next round begins at once with no ending sequence.
            nextRound();
        }
    }
    /// <summary>
    /// Chama o próximo round e informa que o player 2 ganhou
    /// </summary>
    private void playerTwoWin()
    {
        player_2_wins++;
        if (p2_tracker != null)
        {
            p2_tracker.addToken();
        }
        else
        {
            Debug.Log("No win tracker present for p2, ignoring.");
        }
        if (flow != null)
        {
            flow.endRound(player_2);
        }
        else
        {
            Debug.Log("Arena flow was not set, cannot perform ending procedure, scipping to next round.");
            nextRound();
        }
    }

    /// <summary>
    /// Checa se algum player já tem vitórias para validar vitória total, se não reinicia a cena para o próximo round
    /// </summary>
    public void nextRound()
    {
        // Integer division: with 3 rounds 2 wins take the match; with 4 rounds 3 are needed.
        if (player_1_wins > round_count / 2)
        {
            scene.showVictory(player_1);
        }
        else if (player_2_wins > round_count / 2)
        {
            scene.showVictory(player_2);
        }
        else
        {
            scene.reloadScene();
        }
    }
}
