/*
 * Predicts and draws the ball's arc under gravity with a LineRenderer. When the assigned ball
 * raises its trajectory-change event, ReDraw finds where the arc meets the horizontal floor line
 * and stores the start and end crossings and the apex in public fields. It then draws the line up
 * to the end crossing and dispatches a signal to any subscribers. Gravity values are cached in
 * Awake from Physics2D.gravity, so the drawing and floor math rely on Awake having run. Gizmos
 * mark the three stored points in the editor.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Objects.Trajectory
{
    [RequireComponent(typeof(LineRenderer))]
    public class TrajectoryDrawer : MonoBehaviour
    {
        /// <summary>
        /// Ball whose trajectory-change event drives ReDraw; the subscription is made only in
        /// Awake, so assigning it later does not hook up the event.
        /// </summary>
        public BallController  Ball;

        /// <summary>
        /// Written by ReDraw: x is the midpoint of the two floor crossings, y is the apex height.
        /// </summary>
        public Vector2 TopPoint;
        /// <summary>
        /// Floor crossings written by ReDraw and ordered by horizontal direction of travel: for a
        /// leftward ball EndX is the smaller x, otherwise the larger.
        /// </summary>
        public float EndX;
        public float StartX ;

        private Signal _onTrajectoryChangedSignal;

        /// <summary>
        /// Created lazily on first access; ReDraw dispatches only once something has read this
        /// property.
        /// </summary>
        public Signal OnTrajectoryChengedSignal
        {
            get
            {
                if (_onTrajectoryChangedSignal==null)
                    _onTrajectoryChangedSignal = new Signal();
                return _onTrajectoryChangedSignal;
            }
        }


        private LineRenderer _lineRenderer;
        /// <summary>
        /// Number of line segments; the drawn line has LineCount + 1 points.
        /// </summary>
        public int LineCount = 10;
        public bool ShowGizmo = true;

        public bool DrawTrajectory = true;

        /// <summary>
        /// горизонтальная линия от которой идет построение траектории
        /// </summary>
        private float _floorY;
        /// <summary>
        /// Write-only; it also recomputes -2/g. Set before Awake, _g is still zero and the cached
        /// factor becomes infinite, which is why Awake reassigns it.
        /// </summary>
        public float FloorY
        {
            set
            {
                _floorY = value;
                _minusTwoDivg = -2f / _g;
            }
        }


        /// <summary>
        /// сила гравитации
        /// </summary>
        private float _g;

        private float _halfG;
        private float _gPow2;
        private float _minusTwoDivg;
        private void Awake()
        {
            _lineRenderer = GetComponent<LineRenderer>();
            // Only the magnitude is kept; the formulas below subtract gravity explicitly, assuming
            // it points down.
            _g = Mathf.Abs(Physics2D.gravity.y);
            _gPow2 = _g * _g;
            _halfG = _g / 2;
            // Reassigned through the setter so the cached -2/g uses the real gravity.
            FloorY = _floorY;

            if (Ball!=null)
            {
                Ball.OnBallTrajectoryChange.AddListener(ReDraw);
            }
        }

        /// <summary>
        /// подчищаем подписки при удалении
        /// </summary>
        void OnDestroy()
        {
            if (Ball!=null)
            {
                Ball.OnBallTrajectoryChange.RemoveListener(ReDraw);
            }

            // Drops every subscriber so none is invoked after this component is gone.
            if (_onTrajectoryChangedSignal!=null)
                _onTrajectoryChangedSignal.RemoveListenerAll();

            _onTrajectoryChangedSignal = null;
            
        }
        
       /// <summary>
       /// для отладки классно работает, показывает в нужные моменты нужные точки
       /// </summary>
       private void OnDrawGizmos()
       {
            if (ShowGizmo)
            {
                Gizmos.color = Color.green;
                var position = new Vector3(EndX,_floorY, 0);
                var size = new Vector3(0.2f, 0.2f, 0.1f);
                Gizmos.DrawCube(position, size);
                Gizmos.color = Color.red;
                position = new Vector3(StartX, _floorY, 0);
                Gizmos.DrawCube(position, size);
                Gizmos.color = Color.blue;
                position = TopPoint;
                Gizmos.DrawCube(position, size);

         
            }
          
       }

        /// <summary>
        /// по текущему положению и вектору скорости прорисываем траекторию 
        /// </summary>
        public void ReDraw()
        {
            if (Ball== null)
                return;
            // res.x and res.y are the floor-crossing x values with the smaller first, and res.z is
            // the apex height.
            var res = GetFloorPoints(Ball.Position, Ball.Velocity);
            TopPoint.x = (res.x + res.y) / 2f;
            TopPoint.y = res.z;
            if (Ball.Velocity.x < 0)
            {
                EndX = Mathf.Min(res.x, res.y);
                StartX =  Mathf.Max(res.x, res.y);
            }
            else
            {
                StartX = Mathf.Min(res.x, res.y);
                EndX = Mathf.Max(res.x, res.y);
            }
            if (DrawTrajectory)
                ShowTrajectory(Ball.Position, Ball.Velocity, EndX-Ball.Position.x);

            if (_onTrajectoryChangedSignal!=null)
            {
                _onTrajectoryChangedSignal.Dispatch();
            }

        }


        /// <summary>
        /// отображаем траекторию с учетом гравитации при условии, что ball.velocity не меняется
        /// </summary>
        /// <param name="position"></param>
        /// <param name="velocity"></param>
        public void ShowTrajectory(Vector3 position, Vector2 velocity)
        {
            if (_lineRenderer == null)
                return;

            var positions = new Vector3[LineCount+1];

            float magnitude = velocity.magnitude;
            // A zero velocity clears the line instead of drawing one.
            if (magnitude<=0)
            {
                _lineRenderer.positionCount = 0;
                _lineRenderer.SetPositions(positions);
                return;
            }
            var angle = Mathf.Atan2(velocity.y, velocity.x);
            // Range for returning to the launch height, v²·sin(2θ)/g. Example: velocity (3,4) and
            // g = 10 give 25·0.96/10 = 2.4.
            var distance = magnitude * magnitude * Mathf.Sin(angle * 2) / _g;
            var cos = Mathf.Cos(angle);
            var t = Mathf.Tan(angle);

            for (int i = 0; i < positions.Length; i++)
            {
                var ox = (float)i/LineCount*distance;
                // Parabola y = x·tanθ − g·x²/(2v²cos²θ), with x sampled evenly from 0 to the
                // distance.
                var oy = ox*t - _g * ox * ox / (2f * magnitude*magnitude * cos * cos);
                positions[i] = new Vector3(position.x + ox, position.y + oy );

           }
            _lineRenderer.positionCount = positions.Length;
            _lineRenderer.SetPositions(positions);
        }

        /// <summary>
        /// отображаем траекторию с учетом гравитации 
        /// линия строится на заданом расстоянии, не зависимо от скорости
        /// </summary>
        /// <param name="position"></param>
        /// <param name="velocity"></param>
        public void ShowTrajectory(Vector3 position, Vector2 velocity, float distance)
        {
            if (_lineRenderer == null)
                return;

            var positions = new Vector3[LineCount + 1];

            float magnitude = velocity.magnitude;
            if (magnitude <= 0)
            {
                _lineRenderer.positionCount = 0;
                _lineRenderer.SetPositions(positions);
                return;
            }
            var angle = Mathf.Atan2(velocity.y, velocity.x);
            var cos = Mathf.Cos(angle);
            var t = Mathf.Tan(angle);

            for (int i = 0; i < positions.Length; i++)
            {
                // Same parabola, but sampled over the caller's distance, wherever the ball
                // actually lands.
                var ox = (float)i / LineCount * distance;
                var oy = ox * t - _g  * ox * ox / (2f * magnitude * magnitude * cos * cos);
                positions[i] = new Vector3(position.x + ox, position.y + oy);
            }
            _lineRenderer.positionCount = positions.Length;
            _lineRenderer.SetPositions(positions);
        }
        /// <summary>
        /// По координатам и скорости рассчитываем координаты траектории.
        /// </summary>
        public Vector3 GetFloorPoints(Vector3 position, Vector2 velocity)
        {
            // Time to the apex; solving position.y + vy·t − g·t²/2 = floorY gives t = vy/g ± res.
            var begin = velocity.y / _g;

            // If the floor lies above the apex, the argument is negative and Mathf.Sqrt returns
            // NaN, so the crossings come back as NaN.
            var res = Mathf.Sqrt(velocity.y*velocity.y / _gPow2 + _minusTwoDivg * (_floorY - position.y));
            var tMin = begin + res;
            var tMax = begin - res;
            // The mean of the two roots is vy/g, the apex time, so result.z is the peak height.
            var tMiddle = (tMax + tMin) / 2;
   
            // Example: position (0,0), velocity (3,4), floor 0, g 10 give times 0.8 and 0, x
            // values 2.4 and 0, and apex 1.6 − 0.8 = 0.8, which is ordered to (0, 2.4, 0.8).
            var result = new Vector3(velocity.x * tMin + position.x, velocity.x * tMax + position.x, velocity.y * tMiddle - _halfG * tMiddle * tMiddle + position.y );

            
            // Ordered so x ≤ y whatever the sign of velocity.x; ReDraw restores the direction
            // itself.
            if (result.x>result.y)
            {
                var t = result.x;
                result.x = result.y;
                result.y = t;
            }
            return result;
        }

    }
}
