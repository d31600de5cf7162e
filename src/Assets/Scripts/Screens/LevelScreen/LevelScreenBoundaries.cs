/*
 * Sizes and places up to five 2D box colliders so they enclose a playing field: two side walls, a
 * floor, a floor trigger and a ceiling. UpdateColliders caches the floor height and half the field
 * width, then recomputes each assigned collider's size and offset from those values and the
 * Settings fields.
 */
using UnityEngine;

namespace Assets.Scripts.Screens.LevelScreen
{
    public class LevelScreenBoundaries : MonoBehaviour
    {
        [Header("Container & Surfaces")]
        public BoxCollider2D LeftWall;
        public BoxCollider2D RightWall;
        public BoxCollider2D Floor;
        public BoxCollider2D FloorTrigger;
        public BoxCollider2D Ceiling;
        
        [Header("Settings")]
        public float Thickness = 0.2f; // Wall thickness
        public float WallOffsetFromField = 0.4f; // To move walls outward
        public float PlayableHeight = 20f; // Height of playable area

        private float _cachedFloorHeight;
        private float _cachedHalfFieldWidth;

        
        /// <summary>
        /// Call this again whenever the floor height or field width changes, since changing
        /// Settings alone doesn't reapply the layout.
        /// </summary>
        public void UpdateColliders(float floorHeight, float fieldWidth)
        {
            _cachedFloorHeight = floorHeight;
            _cachedHalfFieldWidth = fieldWidth / 2f;
            
            UpdatePositions();
        }

        private void UpdatePositions()
        {
            // Left Wall
            if (LeftWall != null)
            {
                LeftWall.size = new Vector2(Thickness, PlayableHeight);
                // The inner face sits WallOffsetFromField outside the field edge. With width 10
                // and the default settings, x = -5 - 0.4 - 0.1 = -5.5, and the wall is centred 10
                // above the floor.
                LeftWall.offset = new Vector2(-_cachedHalfFieldWidth - WallOffsetFromField - Thickness / 2, _cachedFloorHeight + PlayableHeight / 2);
            }

            // Right Wall
            if (RightWall != null)
            {
                RightWall.size = new Vector2(Thickness, PlayableHeight);
                RightWall.offset = new Vector2(_cachedHalfFieldWidth + WallOffsetFromField + Thickness / 2, _cachedFloorHeight + PlayableHeight / 2);
            }

            // Floor
            if (Floor != null)
            {
                // The floor spans the outer faces of both walls. It is twice Thickness tall and
                // centred Thickness below the floor height, so its top edge lies exactly at the
                // floor height.
                Floor.size = new Vector2((_cachedHalfFieldWidth + Thickness + WallOffsetFromField) * 2f, Thickness * 2f);
                Floor.offset = new Vector2(0, _cachedFloorHeight - Thickness);
            }
            
            //Floor Trigger
            if (FloorTrigger != null)
            {
                FloorTrigger.size = new Vector2((_cachedHalfFieldWidth + Thickness + WallOffsetFromField) * 2f, Thickness * 2f);
                FloorTrigger.offset = new Vector2(0, _cachedFloorHeight - Thickness);
            }

            // Ceiling
            if (Ceiling != null)
            {
                Ceiling.size = new Vector2((_cachedHalfFieldWidth + Thickness + WallOffsetFromField) * 2f, Thickness);
                // The ceiling's bottom edge lies exactly PlayableHeight above the floor.
                Ceiling.offset = new Vector2(0, _cachedFloorHeight + PlayableHeight + (Thickness/2));
            }
        }
    }
}
