/*
 * A floor tile in the mine puzzle. When the player enters, it asks PuzzleMine, by this object's
 * name, whether the tile is armed. If it is, the tile fires its child Killer_FrontAttack and fades
 * its Panel sprite away. Start and Initialization set the attack up with the same values, and
 * Initialization also restores the panel and disarms the tile.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class Mine : MonoBehaviour
    {
        public PuzzleMine _PuzzleMine;
        GameObject Panel;
        Killer_FrontAttack _Killer_FrontAttack;

        bool AttckOn;

        private float alpha = 1;
        // Start is called before the first frame update
        void Start()
        {
            // Needs children named exactly "Panel" and "Killer_FrontAttack"; Find returns null
            // otherwise and the calls that follow throw.
            Panel = transform.Find("Panel").gameObject;
            _Killer_FrontAttack = transform.Find("Killer_FrontAttack").GetComponent<Killer_FrontAttack>();
            _Killer_FrontAttack.AttackDelay = 0.3f;
            _Killer_FrontAttack.RoofAttack = false;
            _Killer_FrontAttack.NodelayAttack = false;
            _Killer_FrontAttack.Direction = Killer_FrontAttack.Dir.none;
        }

        // Update is called once per frame
        void Update()
        {
            if(AttckOn == true) {
                // Alpha falls by 5 per second, so the panel vanishes in 0.2 seconds, clamped at 0.
                alpha -= Time.deltaTime*5;
                if(alpha < 0) {
                    alpha = 0;
                }
                Panel.GetComponent<SpriteRenderer>().color = new Color(1,1,1, alpha);
            }
        }

        void OnTriggerEnter2D(Collider2D collision) {
            if (collision == null) {
                return;
            }else if(collision.tag == "Player") {
                // The result replaces the flag, so a later entry that returns false stops the fade
                // at its current alpha.
                AttckOn = _PuzzleMine.PlayerIn(this.name);
                if(AttckOn == true) {
                    _Killer_FrontAttack.ScriptActive();
                }
            }
        }

        public void Initialization() {
            Panel.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            alpha = 1;
            AttckOn = false;
            _Killer_FrontAttack.AttackDelay = 0.3f;
            _Killer_FrontAttack.RoofAttack = false;
            _Killer_FrontAttack.NodelayAttack = false;
            _Killer_FrontAttack.Direction = Killer_FrontAttack.Dir.none;
        }
    }
}
