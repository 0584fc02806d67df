using UnityEngine;

/// <summary>
/// Reads one player's pad, picked by JoystickIndex 1 or 2, smooths the axes and feeds the body part
/// controllers.
/// </summary>
[RequireComponent(typeof(PlayerController))]
public class InputHandler : MonoBehaviour {

    /// <summary>
    /// Cache das strings representantes dos controles
    /// </summary>
    public string[] controllers;
    /// <summary>
    /// Referência para o script PlayerController
    /// </summary>
    private PlayerController controller;

    [Space(6)]
    /// <summary>
    /// Índice relativo a quais são os botões de um certo controle
    /// </summary>
    public int JoystickIndex;

    /// <summary>
    /// Caso hajá falta de controle(s) o mouse irá imitar o segundo controle
    /// </summary>
    private bool use_mouse;

    /// <summary>
    /// Cache do estado do trigger da direita
    /// </summary>
    private float trigger_right;
    /// <summary>
    /// Cache do estado do trigger da esquerda
    /// </summary>
    private float trigger_left;
    /// <summary>
    /// Estado atual do trigger da direita
    /// </summary>
    private float tr_current;
    /// <summary>
    /// Estado atual do trigger da esquerda
    /// </summary>
    private float tl_current;

    [Space(6)] 
    /// <summary>
    /// Velocidade de smooth dos triggers
    /// </summary>
    public float trigger_speed;

    /// <summary>
    /// Cache do estado do eixo horizontal do analógico esquerdo
    /// </summary>
    private float horizontal_left_axis;
    /// <summary>
    /// Cache do estado do eixo vertical do analógico esquerdo
    /// </summary>
    private float vertical_left_axis;
    /// <summary>
    /// Estado atual do eixo horizontal do analógico esquerdo
    /// </summary>
    private float hl_current;
    /// <summary>
    /// Estado atual do eixo vertical do analógico esquerdo
    /// </summary>
    private float vl_current;
    /// <summary>
    /// Velocidade de smooth do analágico esquerdo
    /// </summary>
    public float left_stick_speed;

    /// <summary>
    /// Cache do estado do eixo horizontal do analágico direito
    /// </summary>
    private float horizontal_right_axis;
    /// <summary>
    /// Cache do estado do eixo vertical do analágico direito
    /// </summary>
    private float vertical_right_axis;
    /// <summary>
    /// Estado atual do eixo horizontal do analógico direito
    /// </summary>
    private float hr_current;
    /// <summary>
    /// Estado atual do eixo vertical do analógico direito
    /// </summary>
    private float vr_current;
    /// <summary>
    /// Velocidade de smooth do analágico direito
    /// </summary>
    public float right_stick_speed;

    /// <summary>
    /// The time-slow axis of the last frame, so that holding it toggles only once
    /// </summary>
    private float time_slow_axis;

    /// <summary>
    /// Referência ao SoundBankScript para reprodução de sons contextuais ao jogador
    /// </summary>
    private SoundBankScript bank;

    private void Start()
    {
        controller = GetComponent<PlayerController>();
        bank = FindObjectOfType<SoundBankScript>();

        //get controllers
        use_mouse = countRealControllers() <= 1;
    }

    /// <summary>
    /// Conta quantos controles estão conectados ao computador no momento
    /// </summary>
    /// <returns>Quantidade de Controles</returns>
    public int countRealControllers()
    {
        controllers = Input.GetJoystickNames();

        int count = 0;
        foreach (string controller_name in controllers)
        {
            // Unplugged slots come back as empty names and are not counted.
            if (!controller_name.Equals(string.Empty))
            {
                count++;
            }
        }
        return count;
    }

    private void Update()
    {
        // Current speed is fetched before any control writes to it this frame.
        controller.fetchVelocity();

        switch (JoystickIndex)
        {

            case 1:
                trigger_left = Input.GetAxis("TriggerLeft_1");
                trigger_right = Input.GetAxis("TriggerRight_1");

                horizontal_left_axis = Input.GetAxis("HL_1");
                vertical_left_axis = Input.GetAxis("VL_1");

                horizontal_right_axis = Input.GetAxis("HR_1");
                vertical_right_axis = Input.GetAxis("VR_1");

                if (Input.GetButtonDown("P1Kick"))
                {
                    controller.kickPress();
                }

                if (Input.GetButtonDown("P1TimeSlow"))
                {
                    controller.toggleSlow();
                }

                if (Input.GetButtonDown("B_1"))
                {
                    AudioSource taunt = bank.getRandomTaunt(1);
                    if (taunt != null) {
                        taunt.Play();
                    }
                }

                if (Input.GetButtonDown("X_1"))
                {
                    AudioSource curse = bank.getRandomCurse(1);
                    if (curse != null) {
                        curse.Play();
                    }
                }

                // Left stick down or centred drives the legs with a non-negative value; pushed up
                // past 0.5 it asks for a jump, every frame it is held.
                if (vertical_left_axis <= 0)
                {
                    controller.Legs.control(-vertical_left_axis);
                }

                if (vertical_left_axis > 0.5)
                {
                    controller.jumpPress(horizontal_left_axis);
                }

                moveTriggers(trigger_speed);
                moveRightStick(right_stick_speed);
                moveLeftStick(left_stick_speed);

                controller.Torso.control(hl_current, vl_current, tl_current, tr_current);
                // Holding the right trigger halves horizontal speed at full press: trigger 1 gives
                // hl_current times 0.5.
                controller.controlVelocity(hl_current * (1 - tr_current * 0.5f), vl_current);

                controller.LeftArm.control(0, 0, tl_current, tr_current);
                controller.RightArm.control(hr_current, vr_current, tr_current, true);
                
                break;

            case 2:
                trigger_left = Input.GetAxis("TriggerLeft_2");
                trigger_right = Input.GetAxis("TriggerRight_2");

                horizontal_left_axis = Input.GetAxis("HL_2");
                vertical_left_axis = Input.GetAxis("VL_2");

                // Kick and time slow also fire from the axis of the same name, so that pad's
                // triggers or d-pad can be used; time slow toggles when its axis passes 0.5.
                if (Input.GetButtonDown("P2Kick") || Input.GetAxis("P2Kick") < -0.5)
                {
                    controller.kickPress();
                }

                if (Input.GetButtonDown("P2TimeSlow") || (Input.GetAxis("P2TimeSlow") > 0.5 && time_slow_axis <= 0.5))
                {
                    controller.toggleSlow();
                }
                time_slow_axis = Input.GetAxis("P2TimeSlow");

                if (Input.GetButtonDown("B_2"))
                {
                    AudioSource taunt = bank.getRandomTaunt(2);
                    if (taunt != null)
                    {
                        taunt.Play();
                    }
                }

                if (Input.GetButtonDown("X_2"))
                {
                    AudioSource curse = bank.getRandomCurse(2);
                    if (curse != null)
                    {
                        curse.Play();
                    }
                }

                if (!use_mouse)
                {
                    horizontal_right_axis = Input.GetAxis("HR_2");
                    vertical_right_axis = Input.GetAxis("VR_2");
                }
                else
                {
                    horizontal_right_axis = Input.GetAxis("Mouse X");
                    vertical_right_axis = Input.GetAxis("Mouse Y");

                    // Mouse deltas are unbounded, so they are clamped to the stick range of -1 to
                    // 1.
                    if (horizontal_right_axis > 1)
                    {
                        horizontal_right_axis = 1;
                    }
                    if (horizontal_right_axis < -1)
                    {
                        horizontal_right_axis = -1;
                    }
                    if (vertical_right_axis > 1)
                    {
                        vertical_right_axis = 1;
                    }
                    if (vertical_right_axis < -1)
                    {
                        vertical_right_axis = -1;
                    }
                    if (horizontal_left_axis == float.NaN)
                    {
                        horizontal_left_axis = 0;
                    }
                    if (vertical_right_axis == float.NaN)
                    {
                        vertical_right_axis = 0;
                    }
                }

                if (vertical_left_axis <= 0)
                {
                    controller.Legs.control(-vertical_left_axis);
                }

                if (vertical_left_axis > 0.5)
                {
                    controller.jumpPress(horizontal_left_axis);
                }

                moveTriggers(trigger_speed);
                moveRightStick(right_stick_speed);
                moveLeftStick(left_stick_speed);

                // Unlike player 1, the torso here takes the raw, unsmoothed axes.
                controller.Torso.control(horizontal_left_axis, vertical_left_axis, trigger_left, trigger_right);
                controller.controlVelocity(hl_current * (1 - tr_current * 0.5f), vl_current);

                controller.LeftArm.control(0, 0, tl_current, tr_current);
                // The right arm gets facing_right true for player 1 and false for player 2.
                controller.RightArm.control(hr_current, vr_current, tr_current, false);

                break;

        }
    }

    #region Movement Handlers

    /// <summary>
    /// Declara as variáveis de movimento dos triggers
    /// </summary>
    /// <param name="speed">Velocidade do movimento</param>
    private void moveTriggers(float speed)
    {
        smoothTransition(ref tl_current, trigger_left, speed);
        smoothTransition(ref tr_current, trigger_right, speed);
    }

    /// <summary>
    /// Declara as variáveis de movimento do analógico direito
    /// </summary>
    /// <param name="speed">Velocidade do movimento</param>
    private void moveRightStick(float speed)
    {
        smoothTransition(ref hr_current, horizontal_right_axis, speed);
        smoothTransition(ref vr_current, vertical_right_axis, speed);
    }
    /// <summary>
    /// Declara as variáveis de movimento do analógico esquerdo
    /// </summary>
    /// <param name="speed">Velocidade do movimento</param>
    private void moveLeftStick(float speed)
    {
        smoothTransition(ref hl_current, horizontal_left_axis, speed);
        smoothTransition(ref vl_current, vertical_left_axis, speed);
    }
    /// <summary>
    /// Aplica o smooth de uma variável para outra
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="target"></param>
    /// <param name="speed"></param>
    private void smoothTransition(ref float origin, float target, float speed)
    {
        // Exponential smoothing: speed is the share of the old value kept each frame, so 0 follows
        // the input at once and 1 never moves. With speed 0.8, old 0 and target 1, this gives 0.2.
        // It depends on frame rate.
        origin = (origin * speed) + (target * (1 - speed));
    }

    #endregion
}
