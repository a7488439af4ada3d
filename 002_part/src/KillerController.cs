/*
 * Chases Main_Character with a NavMeshAgent. Every frame it reads the match brightness to pick a
 * speed and sets the agent's destination to the character's current position. The speed stays 0
 * until startChasing is called. Once the character has entered this trigger, it asks
 * GameoverHandler to show the game-over popup on every frame.
 */
using UnityEngine;

public class KillerController : MonoBehaviour {

    public const float ATTACK_RANGE = 1.0f;

    private MatchController matchController;
    private GameoverHandler gameoverHandler;

    private Transform destinationPosition;
    private Transform mainCharacterPosition;

    private NavMeshAgent navMeshAgent;

    private float velocity = 1.0f;
    private int chaseLevel = 1;

    private bool isAttack = false;
    private bool isChasing = false;

    void Start()
    {
        mainCharacterPosition = GameObject.Find("Main_Character").GetComponent<Transform>();
        matchController = GameObject.Find("ControlObject").GetComponent<MatchController>(); 
        gameoverHandler = GameObject.Find("Main Camera").GetComponent<GameoverHandler>();

        navMeshAgent = this.GetComponent<NavMeshAgent>();
        // The looping sound starts at once, whether or not the chase has begun.
        audio.loop = true;
        audio.Play();
    }

    void Update()
    {
        setChaseLevel();

        if (chaseLevel == 0)
        {
            if (isArrive())
            {
                setDestinationPosition();
            }
        }
        else
        {
            setDestinationPosition();
        }

        if (isAttack)
        {
            // Called every frame after contact; GameoverHandler.showPopup acts only on the first
            // call.
            gameoverHandler.showPopup();
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Main_Character")
        {
            isAttack = true;
        }
    }

    public void startChasing()
    {
        if (!isChasing)
        {
            isChasing = true;
        }
    }

    private bool isArrive()
    {
        return false;
    }

    private void setDestinationPosition()
    {
        navMeshAgent.SetDestination(mainCharacterPosition.position);
    }

    private void setVelocity()
    {
        if (isChasing)
        {
            // velocity comes from setChaseLevel, which runs first in the same Update.
            navMeshAgent.speed = velocity;
        }
        else
        {
            navMeshAgent.speed = 0;
        }
    }

    private void setChaseLevel()
    {
        int currentMatchBrightness = matchController.getCurrentMatchBrightness();

        // Brightness 4 or more gives speed 1.5; 3 or less gives 5. MatchController relights at 4
        // while matches remain, so the fast chase starts only after the last match burns down
        // below 4.
        if (currentMatchBrightness >= 4)
        {
            chaseLevel = 1;
            velocity = 1.5f;
        }
        else
        {
            chaseLevel = 2;
            velocity = 5f;
        }

        setVelocity();
    }
}
