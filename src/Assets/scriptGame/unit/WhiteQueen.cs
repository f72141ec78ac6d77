using UnityEngine;

namespace Assets.scriptGame.unit
{
    /// <summary>Makes a move on the board and walks the moved piece to its square.</summary>
    public class WhiteQueen : MonoBehaviour
    {
        /// <summary>The piece walking to its square; null once it stands.</summary>
        public static GameObject piece;
        static Vector3 target;

        static string Square(int x, int y) => "abcdefgh"[x].ToString() + (y + 1);

        /// <summary>
        /// Moves _player to the square: a piece taken there (or en passant) walks off the board, a
        /// castling king brings its rook, and a pending promotion renames the pawn.
        /// </summary>
        public static void toPoint(string toPoint, GameObject _player)
        {
            int fromX = 0, fromY = 0, x, y;
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    if (desk.unitOnDesk[i, j] == _player.name) { fromX = i; fromY = j; }
            converter.convert(toPoint, out x, out y);
            string step = Square(fromX, fromY) + toPoint;
            char kind = _player.name[1];
            if (kind == 'P' && x != fromX && desk.unitOnDesk[x, y] == null)
            {
                RunOut.toPoint(Square(x, fromY), GameObject.Find(desk.unitOnDesk[x, fromY]));
                desk.unitOnDesk[x, fromY] = null;
            }
            else if (desk.unitOnDesk[x, y] != null)
            {
                RunOut.toPoint(toPoint, GameObject.Find(desk.unitOnDesk[x, y]));
            }
            if (kind == 'K' && System.Math.Abs(x - fromX) == 2)
            {
                int rookX = x > fromX ? 7 : 0, toX = x > fromX ? 5 : 3;
                desk.unitOnDesk[toX, y] = desk.unitOnDesk[rookX, y];
                desk.unitOnDesk[rookX, y] = null;
                RunOut.BackPoint(Square(toX, y), GameObject.Find(desk.unitOnDesk[toX, y]));
            }
            if (MoveBase.BotObmen)
            {
                step += MoveBase.Newp;
                _player.name = _player.name.Substring(0, 1) + MoveBase.Newp.ToUpper() + _player.name.Substring(2);
                MoveBase.BotObmen = false;
            }
            desk.unitOnDesk[fromX, fromY] = null;
            desk.unitOnDesk[x, y] = _player.name;
            desk.moves += " " + step;
            desk._who = desk._who == "White" ? "Black" : "White";
            piece = _player;
            target = GameObject.Find(toPoint).transform.position;
        }

        void Update()
        {
            if (piece)
            {
                piece.transform.position = Vector3.MoveTowards(piece.transform.position, target, RunOut.speed * Time.deltaTime);
                if (piece.transform.position == target) { piece = null; }
            }
        }
    }
}
