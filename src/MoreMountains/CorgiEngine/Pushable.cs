/*
 * Makes one object follow the pushing of another: each frame Update measures how far this object
 * moved since the last frame, along X or along Y when DownPossible is set, and shifts target along
 * the direction chosen by dir, in X mode by that same distance. Start records both objects'
 * positions as the movement baseline and as reset points, and Initialization restores them.
 * MirrorMove reverses every shift through Speed. Nothing happens unless PullPlatform is set, and
 * target must then be assigned because Update uses it without a null check.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	/// <summary>
    /// 오브젝트 이동(기믹 같은 거에 많이 사용)
    /// </summary>
	public class Pushable : MonoBehaviour 
	{   /// 어떠한 조건이 있는지
		[Header("PushCondition")]
		public bool PullPlatform;
        /// Y 이동을 기준으로 할 것인지
        public bool DownPossible;
       
        /// 에디터 추가
		public enum direction
		{
			left,
			right,
            up,
            down
            
		}

        /// 에디터 변수(방향을 가져옴
        [Header("Target")]
		public direction dir;
        /// 우리가 잡고 조종하는 Target
		public GameObject target;

        /// target와 같은 방향으로 이동 할것인지
        public bool MirrorMove;

        /// 목표 POS
		private float TargetPosX;
		private float TargetPosY;

        /// 가져온 POS 
		Vector3 Pos;
		Vector3 BiganPos;

        /// CanMove가 가능 한지 아닌지 자동 변환
		bool PlayersBox;

        /// 리셋 할 것인지
        public bool ResetPos = true;
        /// 목표의 스피드로 곱해짐 1
        float Speed = 1f;

        /// 되돌아 올때 잠시 멈추기
        bool CanRestart;
        /// <summary>
        /// Length in seconds of the delay Update waits before its first shift; once CanRestart
        /// turns true nothing in this class clears it.
        /// </summary>
        float Restart = 0.1f;

		/// 목표의 POS(알아서 옴)
		protected virtual void Start()
		{
			// target's and this object's start positions are kept so Initialization can put both
			// back.
			if (target != null)
			{
				BiganPos = target.transform.position;
			}

			Pos = this.transform.position;
		
			// The last seen position is the baseline each Update measures movement against.
			TargetPosX = this.transform.position.x;
			TargetPosY = this.transform.position.y;

            if (MirrorMove)
            {
                // Speed scales every shift, so -1 reverses each direction without changing the
                // distance.
                Speed = -1f;
            }
		}

        /// 리셋 Pos
        public void Initialization()
        {
            if (!ResetPos)
            {
                return;
            }
            if (target != null)
            {
                this.transform.position = Pos;
                target.transform.position = BiganPos;

                // Resyncing the baseline keeps the next Update from reading the jump back to Pos
                // as a push and moving target by that distance.
                TargetPosX = this.transform.position.x;
                TargetPosY = this.transform.position.y;

            }
        }

        /// CanMove가 가능 한지 아닌지 변환
        public void CanMove(bool state)
		{
            PlayersBox = state;
		}

		//매 프레임마다 체크
		protected virtual void Update()
		{
            if (!PullPlatform)
                return;

            //CanRestart가 가능한지 결정하는거
            if (!CanRestart)
            {
                Restart -= Time.deltaTime;

                if (Restart < 0)
                {
                    Restart = 0.1f;
                    CanRestart = true;
                }
                return;
            }

            //X 이동 기준이면
            if (!DownPossible)
            {   //X 이동량만큼 목표를 방향에 맞게 이동시킴
                // Comparing with the last frame's position rather than the start position means a
                // shift happens only on frames where this object actually moved; a still frame
                // leaves target alone.
                if (TargetPosX < this.transform.position.x)
                {
                    if (dir == direction.left)
                    {
                        // Moving right by 0.3 with dir left and Speed 1 moves target 0.3 left; up
                        // and down turn the same distance into Y movement.
                        target.transform.position = new Vector2(target.transform.position.x - Mathf.Abs(TargetPosX - this.transform.position.x) * Speed, target.transform.position.y);
                    }
                    else if(dir == direction.right)
                    {
                        target.transform.position = new Vector2(target.transform.position.x + Mathf.Abs(TargetPosX - this.transform.position.x) * Speed, target.transform.position.y);
                    }
                    else if (dir == direction.up)
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y + Mathf.Abs(TargetPosX - this.transform.position.x) * Speed);
                    }
                    else
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y - Mathf.Abs(TargetPosX - this.transform.position.x) * Speed);
                    }
                }
                else if (TargetPosX > this.transform.position.x)
                {
                    // Moving left reverses each of the four cases above.
                    if (dir == direction.left)
                    {
                        target.transform.position = new Vector2(target.transform.position.x + Mathf.Abs(TargetPosX - this.transform.position.x) * Speed, target.transform.position.y);
                    }
                    else if (dir == direction.right)
                    {
                        target.transform.position = new Vector2(target.transform.position.x - Mathf.Abs(TargetPosX - this.transform.position.x) * Speed, target.transform.position.y);
                    }
                    else if (dir == direction.up)
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y - Mathf.Abs(TargetPosX - this.transform.position.x) * Speed);
                    }
                    else
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y + Mathf.Abs(TargetPosX - this.transform.position.x) * Speed);
                    }
                }
                // Updating the baseline every frame makes each shift depend on this frame's
                // movement only.
                TargetPosX = this.transform.position.x;
            }
            //Y 이동 기준일때 
            else
            {
                if (TargetPosY < this.transform.position.y)
                {
                    if (dir == direction.left)
                    {
                        // Translate moves a fixed Speed units per frame in target's local space,
                        // not scaled by how far this object moved; only the up case follows the
                        // measured distance.
                        target.transform.Translate(Vector2.left * Speed);
                    }
                    else if(dir == direction.right)
                    {
                        target.transform.Translate(Vector2.right * Speed);
                    }
                    else if (dir == direction.up)
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y + Mathf.Abs(TargetPosY - this.transform.position.y) * Speed);
                    }
                    else
                    {
                        target.transform.Translate(Vector2.down * Speed);
                    }

                }
                else if (TargetPosY > this.transform.position.y)
                {
                    // Moving down reverses each case, again by a fixed unit except for up.
                    if (dir == direction.left)
                    {
                        target.transform.Translate(Vector2.right * Speed);
                    }
                    else if (dir == direction.right)
                    {
                        target.transform.Translate(Vector2.left * Speed);
                    }
                    else if (dir == direction.up)
                    {
                        target.transform.position = new Vector2(target.transform.position.x, target.transform.position.y - Mathf.Abs(TargetPosY - this.transform.position.y) * Speed);
                    }
                    else
                    {
                        target.transform.Translate(Vector2.up * Speed);
                    }
                }

                TargetPosY = this.transform.position.y;
            }

            
		        
		}

    }
}
