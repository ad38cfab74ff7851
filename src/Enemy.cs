/*
 * Controls an enemy that patrols a graph of interest points on a NavMesh, hides on reaching a
 * point, and can be revealed by a torch-carrying player or caught by a trap. Patrol begins once
 * the game manager activates the eyes, with an exclamation before the first move. Each move picks
 * a neighbour of the current point and records occupancy on the points so enemies spread out. A
 * free enemy that touches the player stuns them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    private bool trapped;
    private PlayerItem trappedBy;
    private bool started;
    private bool isHidden;
    private bool trapImmunity;
    private bool isBeingSurprised;
    private EnemyInterestPoint lastPoint;
    private EnemyInterestPoint currPoint;
    public EnemyInterestPoint firstPoint;

    public GameObject exclamationFX;
    private NavMeshAgent navMeshAgent;
    [SerializeField] private GameObject enemySprite; 
    private Animator animator;
    private void Awake()
    {
        trapImmunity = false;
        this.animator = enemySprite.GetComponentInChildren<Animator>();
        this.navMeshAgent = this.GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        // Keeps the body unrotated, so facing is shown only by flipping the animator's transform
        // around Y toward the side of the destination's X.
        transform.rotation = Quaternion.identity;
        if (navMeshAgent && navMeshAgent.enabled)
        {
            if (Vector3.Distance(this.navMeshAgent.destination, this.transform.position) > 0.1)
            {
                this.animator.SetInteger("MoveSpeed", 1);
            }
            else
            {
                this.animator.SetInteger("MoveSpeed", 0);
            }

            if (this.navMeshAgent.destination.x > this.transform.position.x)
            {
                this.animator.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            }
            else if (this.navMeshAgent.destination.x < this.transform.position.x)
            {
                this.animator.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            }
        }

        if (!GameManager.Instance.eyesActive)
            return;


        if (!started)
        {
            started = true;
            // Runs once, on the first frame the eyes are active, starting the patrol after the
            // exclamation.
            StartCoroutine(Surprise(0, true));
        }

        // isBeingSurprised stops this from re-hiding the enemy during the one-second pause after a
        // torch reveal while it still stands on its point. Hiding also grants trap immunity.
        if (!isBeingSurprised && currPoint && Vector3.Distance(currPoint.transform.position, transform.position) < 1)
        {
            isHidden = true;
            trapImmunity = true;
        }
    }

    IEnumerator Surprise(float wait = 0, bool animate = false)
    {
        isBeingSurprised = true;
        yield return new WaitForSeconds(wait);
        if (animate)
        {
            this.animator.SetTrigger("Exclamation");  
        }

        yield return new WaitForSeconds(1.0f);
        if (!trapped)
            FindAndMoveToNextPoint();
        isBeingSurprised = false;
    }

    IEnumerator EndImmunity()
    {
        yield return new WaitForSeconds(0.5f);
        trapImmunity = false;
    }

    public void FindAndMoveToNextPoint()
    {
        // Immunity gained by hiding lifts 0.5 seconds after each move starts, a short grace period
        // before traps can catch the enemy.
        StartCoroutine(EndImmunity());

        if (lastPoint == null)
        {
            currPoint = firstPoint;
            lastPoint = currPoint;
            currPoint.occupied.Add(this);
            Move(currPoint.transform.position);
        }
        else
        {
            // Copies the list so the filters below leave the point's own neighbours intact.
            // Example: A is occupied, B is free and C is the last point. The occupied filter
            // leaves B and C, then C is dropped because two remain, so B is chosen. If nothing
            // survives, the enemy stays put.
            var neighbours = new List<EnemyInterestPoint>(currPoint.neighbours);

            //remove portas fechadas como escolha
            if (currPoint.door && !currPoint.door.isOpen)
            {
                // doorPathIdx indexes the full list, so this removal has to come before the other
                // filters shift positions.
                neighbours.RemoveAt(currPoint.doorPathIdx);
            }

            //priorizar não ocupado
            if (neighbours.FindAll(point => !point.IsOccupied).Count > 0)
            {
                neighbours.RemoveAll(point => point.IsOccupied);
            }

            //priorizar não o ultimo ponto
            if (neighbours.Count > 1)
            {
                neighbours.RemoveAll(point => point == lastPoint);
            }

            //executar se tiver uma opcao na lista
            if (neighbours.Count > 0)
            {
                var next = neighbours[Random.Range(0, neighbours.Count)];
                currPoint.occupied.Remove(this);
                lastPoint = currPoint;
                currPoint = next;
                currPoint.occupied.Add(this);
                Move(currPoint.transform.position);
            }
        }
    }

    void Move(Vector3 destination)
    {
        navMeshAgent.SetDestination(destination);
    }

    IEnumerator Trapped(PlayerItem trap)
    {
        trapped = true;
        trappedBy = trap;
        navMeshAgent.enabled = false;
        // Snaps the enemy 0.3 units above the trap and records the enemy on the trap while its
        // agent is off.
        transform.position = trap.transform.position + (Vector3.up * 0.3f);
        trap.enemyHasIt = this;

        animator.SetInteger("MoveSpeed", 0);
        AudioManager.Instance.PlayAudio("trap", this.transform);

        float timer = 10;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return 1;
        }

        navMeshAgent.enabled = true;
        navMeshAgent.SetDestination(currPoint.transform.position);
        // For three more seconds after it starts walking back, trapped stays true, so no trap can
        // catch it and it cannot stun the player.
        yield return new WaitForSeconds(3);
        trappedBy.enemyHasIt = null;
        trappedBy = null;
        trapped = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        var item = other.GetComponent<PlayerItem>();
        // A trap catches only a free enemy, and only while the player is not holding the trap and
        // the enemy is not immune from hiding.
        if (!trapped && item && item.itemType == ItemType.Trap && !item.playerHasIt && !trapImmunity)
        {
            StartCoroutine(Trapped(item));
        }
        else if (other.CompareTag("Player") && !trapped)
        {
            other.GetComponent<Player>().Stun();
        }
    }

    private void OnTriggerStay(Collider other)
    {   
        if(currPoint && isHidden)
        {
            var playerTrigger = other.GetComponent<PlayerTrigger>();
            if (playerTrigger)
            {
                var player = playerTrigger.GetComponentInParent<Player>();
                if (player && player.itemOnHand && player.itemOnHand.itemType == ItemType.Torch)
                {
                    isHidden = false;
                    // The reveal skips the exclamation animation and spawns the effect object
                    // instead. The enemy moves on after one second.
                    StartCoroutine(Surprise());
                    Instantiate(exclamationFX, transform.position, Quaternion.identity);
                }
            }
            
        }
    }
}
