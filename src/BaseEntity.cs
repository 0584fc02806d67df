using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.EntityControllers;

/// <summary>
/// Fighter base: holds health, slow-time budget and ground state, and drains health every frame
/// from each bleed controller found under it at start.
/// </summary>
public class BaseEntity : MonoBehaviour, INamedEntity
{
    /// <summary>
    /// Nome do personagem
    /// </summary>
    public string alias;

    [Header("-- Base Entity Settings --")]
    /// <summary>
    /// Número que indica o personagem, 1 ou 2
    /// </summary>
    public int index;
    /// <summary>
    /// Vida máxima desse personagem
    /// </summary>
    public float MaxHealth;
    /// <summary>
    /// Vida atual desse personagem
    /// </summary>
    public float CurrentHealth;

    [Space(6)]
    /// <summary>
    /// Tempo máximo de slow 
    /// </summary>
    public float MaxTimeSlow;
    /// <summary>
    /// Tempo restante de slow
    /// </summary>
    public float CurrentTimeSlow;

    [Space(6)] 
    /// <summary>
    /// Está no chão ou não
    /// </summary>
    public bool onGround;
    /// <summary>
    /// Está próximo ao chão ou não
    /// </summary>
    public bool nearGround;
    
    [Space(6)] 
    /// <summary>
    /// Referência para o Toggle Time Slow
    /// </summary>
    public ToggleTimeSlow time_slow;
    /// <summary>
    /// Rigidbody
    /// </summary>
    public Rigidbody2D CenterOfWeight;
    public GroundChecker GroundChecker;
    [Space(6)]
    /// <summary>
    /// Lista de controladores para a emissão de sangue
    /// </summary>
    public List<BleedController> bleeding_controllers;
    /// <summary>
    /// Olhando para a direita ou não
    /// </summary>
    protected bool facingRight = true;

    protected void Start()
    {
        // Rebuilt from the children at start, so bleed controllers added later are never counted.
        bleeding_controllers = new List<BleedController>();
        foreach (BleedController controller in GetComponentsInChildren<BleedController>())
        {
            bleeding_controllers.Add(controller);
        }
    }

    #region Main

    /// <summary>
    /// Returns the entities name
    /// </summary>
    /// <returns></returns>
    public string getName()
    {
        return alias;
    }

    /// <summary>
    /// Chama funções para checar o chão e o tempo lento
    /// </summary>
    protected virtual void update()
    {
        // Ground checks run before the slow-time budget; subclasses call this from their own
        // update.
        checkOnGround();
        checkNearGround();
        handleTimeSlow();
    }

    /// <summary>
    /// Wrapper para a função do Toggle Time Slow
    /// </summary>
    public void toggleSlow()
    {
        time_slow.toggleSlow();
    }

    /// <summary>
    /// Função que relaciona elementos passados com tempo e opera sobre o controlador de tempo
    /// </summary>
    private void handleTimeSlow()
    {
        // While slowing, the budget drains one unit per second until it reaches zero, then slowing
        // is forced off.
        if (time_slow.isSlowing())
        {
            if (CurrentTimeSlow <= 0)
            {
                time_slow.deactivate();
            }
            else
            {
                CurrentTimeSlow -= Time.deltaTime;
            }
        }
        else
        {
            // Refills at half the drain rate, capped at MaxTimeSlow: with MaxTimeSlow 4, an empty
            // budget takes 8 seconds to refill.
            CurrentTimeSlow += Time.deltaTime / 2;
            if (CurrentTimeSlow >= MaxTimeSlow)
            {
                CurrentTimeSlow = MaxTimeSlow;
            }
        }
    }

    /// <summary>
    /// Lida com os efeitos de sangue
    /// </summary>
    protected virtual void lateUpdate()
    {
        // Every bleed controller deals its damage each frame; a dead fighter is disabled, so this
        // stops with it.
        foreach (BleedController controller in bleeding_controllers)
        {
            dealDamage(controller.getDamage());
        }
    }

    /// <summary>
    /// Leva o personagem a retirar a espada da mão
    /// </summary>
    public void pacify()
    {
        PlayerLinkingInformation info = GetComponent<PlayerLinkingInformation>();
        if (info != null)
        {
            if (info.knife != null)
            {
                info.knife.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("Cannot pacify, no info registered");
        }
        
    }

    /// <summary>
    /// Retorna o percentual da vida atual sobre a vida máxima
    /// </summary>
    /// <returns></returns>
    public float getRelationalHealth()
    {
        // MaxHealth must be non-zero; the ratio goes below zero once damage overshoots.
        return CurrentHealth / MaxHealth;
    }

    /// <summary>
    /// Retorna o percentual do tempo lento atual sobre o tempo lento máximo
    /// </summary>
    /// <returns></returns>
    public float getRelationalTimeSlow()
    {
        // MaxTimeSlow must be non-zero.
        return CurrentTimeSlow / MaxTimeSlow;
    }

    /// <summary>
    /// Diminui a vida atual
    /// </summary>
    /// <param name="amount"></param>
    public void dealDamage(float amount)
    {
        // Amount is per frame at 60 fps, scaled by deltaTime so the loss per second holds at any
        // frame rate: 0.5 gives 30 health per second.
        CurrentHealth -= amount * Time.deltaTime * 60;
        if (CurrentHealth <= 0 && this.enabled)
        {
            killMe();
        }
    }

    /// <summary>
    /// Para de responder aos controles, para de emitir sangue e toca o som de morte
    /// </summary>
    private void killMe()
    {
        // Disabling this and the MimicMovement children stops input-driven motion; the object is
        // destroyed 4 seconds later.
        this.enabled = false;
        MimicMovement[] mimics = GetComponentsInChildren<MimicMovement>();
        foreach (MimicMovement mimic in mimics) {
            mimic.enabled = false;
        }

        foreach (BleedController controller in bleeding_controllers)
        {
            controller.stopAllBlood();
        }
        // The round is scored only when a FightScript is in the scene.
        FightScript fight = FindObjectOfType<FightScript>();
        if (fight != null)
        {
            fight.playerDied(this);
        }
        Destroy(transform.gameObject, 4.0f);
    }

    #endregion

    #region Helpers
    /// <summary>
    /// Checa se está no chão
    /// </summary>
    protected void checkOnGround()
    {
        if (GroundChecker == null)
        {
            Debug.Log(name + " null ground checker(on ground)!");
            return;
        }
        onGround = GroundChecker.isOnGround(true);
    }

    /// <summary>
    /// Checa se está próximo ao chão
    /// </summary>
    protected void checkNearGround()
    {
        if (GroundChecker == null)
        {
            Debug.Log(name + " null ground checker(near ground)!");
            return;
        }
        nearGround = GroundChecker.isNearGround(true);
    }

    #endregion
}
