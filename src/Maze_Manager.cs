/*
 * Runs a 4x4 board of pieces that slide one cell per player move, merge when they meet, and feed
 * battle effects back through the message bus. Awake registers listeners that route level start,
 * move requests, piece growth and effect-finished messages into the private methods. A move orders
 * pieces front to back and tweens each one cell. After the tween it spawns new pieces on the
 * vacated edge and resolves merges. Merges either add capped values or queue effects, which are
 * dispatched one at a time until the queue empties and ChessLock is released. Dic_Chess_Obj, keyed
 * by each piece's Transform, is the board state that placement, merging and display all read.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static RenroRex.Game;

namespace RenroRex
{
    /// <summary>
    /// Coordinates run from (0,0) to (MazeMax_X, MazeMax_Y); a piece's cell lives only in its
    /// ChessData, and its Transform is positioned from that cell by PosToRect.
    /// </summary>
    public class Maze_Manager : MonoBehaviour
    {
        //迷宫管理器--棋局战斗

        //迷宫根节点
        public Transform MazeTra;
        //迷宫大小  4x4
        private int MazeMax_X = 3;
        /// <summary>
        /// Both limits are inclusive maximum indices, so 3 gives cells 0..3 on each axis;
        /// SpawnChessPos, MoveChess and PosToRect all rely on this.
        /// </summary>
        private int MazeMax_Y = 3;

        /// <summary>
        /// Each handler casts p.Values to the type its key expects, so a sender must pass an int,
        /// or a LevelData for StartLevel, or the cast throws.
        /// </summary>
        private void Awake()
        {
            //消息接收
            C_MsgEvent.AddMsgListener(EnumEvenKey.ChessEffect, (EvenK_V p) =>
            {
                //棋子技能效果结束
                if (p.Key == "ChessEffectFinish")
                {
                    // Resumes the effect queue after an outside handler finishes the effect that
                    // ChessEffectSeed sent.
                    ChessEffectReceipt((int)p.Values);
                }
            });

            C_MsgEvent.AddMsgListener(EnumEvenKey.GameTime, (EvenK_V p) =>
            {
                //棋子保底计时
                if (p.Key == "UpDataTime")
                {
                    // Counts UpDataTime ticks; on every third tick the next randomly chosen piece
                    // is forced to id 10 (see SpawnChessId), and the counter restarts at 0.
                    ChessFairyTime++;
                    if (ChessFairyTime >= 3)
                    {
                        ChessFairyShow = true;
                        ChessFairyTime = 0;
                    }
                }
            });

            C_MsgEvent.AddMsgListener(EnumEvenKey.WorldLevel, (EvenK_V p) =>
            {
                //关卡开始
                if (p.Key == "StartLevel")
                {
                    StartMaze((LevelData)p.Values);
                }

                //手动场景移动
                if (p.Key == "SceneMove")
                {
                    // A manual scene move takes one from the first type-5 piece found, or removes
                    // it when its count is 1.
                    ChessNumLose(5);
                }
            });

            //迷宫战斗事件
            C_MsgEvent.AddMsgListener(EnumEvenKey.MazeManager, (EvenK_V p) =>
            {
                if (p.Key == "PlayerMove")
                {
                    PlayerMazeMove((int)p.Values);
                }
                if (p.Key == "PlayerMoveLock")
                {
                    // Restricts the next accepted move to this direction; PlayerMazeMove resets it
                    // to -1 once that direction is used.
                    MoveLock = (int)p.Values;
                }
                if (p.Key == "ChessUp")
                {
                    ChessUpOrAdd((int)p.Values);
                }
                if (p.Key == "ChessAdd")
                {
                    // Type 5 goes through ChessUpOrAdd, so a second one is not spawned when one
                    // already exists; any other type always spawns a new piece on a random empty
                    // cell with the up visual.
                    if ((int)p.Values == 5)
                    {
                        ChessUpOrAdd((int)p.Values,true);
                    }
                    else
                    {
                        SpawnChess(5, 1, (int)p.Values,true);
                    }

                }

                if (p.Key=="ChessNumLose")
                {
                    ChessNumLose((int)p.Values);
                }

                if (p.Key=="ChessUpNum")
                {
                    ChessUpNum((int)p.Values);
                }
            });
        }

        /// <summary>
        /// True from the start of a move until all its merge effects are resolved; while it is set,
        /// PlayerMazeMove ignores input.
        /// </summary>
        private bool ChessLock;//移动卡死标识
        private bool WorldChessShow;//刷新棋子权重

        //开启迷宫战斗

        private void StartMaze(LevelData levelSartData)
        {
            // Level id and type are stored on every StartLevel message, but the board is only
            // cleared and refilled when m_Sart is set.
            _Level = levelSartData.m_Id;
            _MazeType = levelSartData.m_Type;

            if (levelSartData.m_Sart)
            {
                ChessLock = false;
                // ClearMaze runs before any spawn, so SpawnChessPos(5) sees an empty board and can
                // place the opening pieces anywhere.
                ClearMaze();

                if (Game.C_PlayerData._Play._Data.m_NewPlayer.Contains(levelSartData.m_Id))
                {
                    //新手引导
                    NewPLayerMaze();
                }
                else
                {
                    // Mode 5 means any empty cell, so this places three random pieces on the fresh
                    // board.
                    SpawnChess(5, 3);
                }
            }

            //关卡类型判定
            if (levelSartData.m_Type == Enum_Level_Type.Boss)
            {
                // Runs even when m_Sart is false, so a Boss level always ends up with a type-5
                // piece: an existing one is refreshed, otherwise one is spawned.
                ChessUpOrAdd(5, true);
            }
        }

        //关卡数据
        private int _Level;
        private Enum_Level_Type _MazeType;

        //棋子成长保底
        private bool ChessFairyShow;
        /// <summary>
        /// Ticks since the guaranteed piece was last armed; reset when it reaches 3.
        /// </summary>
        private int ChessFairyTime;



        //棋子技能接收 接收地形已处理完毕消息 然后开始解锁棋盘 清空列表
        private void ChessEffectReceipt(int EffectType)
        {
            // Called with the type of the effect that just finished; an empty queue means nothing
            // is pending and the call is ignored. Every other call, whether or not it removes an
            // effect, also starts RemoveChessSkill, retiring the oldest skill visual.
            if (List_ChessEffect.Count == 0)
            {
                return;
            }

            //判定是否出重复棋子战斗效果
            if (List_ChessEffect[0].EffectType == EffectType)
            {
                // Only the head is removed and only when its type matches, so a finish message for
                // another type leaves the head in place to be sent again.
                List_ChessEffect.RemoveAt(0);
            }

            if (List_ChessEffect.Count == 0)
            {
                // Once the queue is empty, both the battle EffectLock and ChessLock are released,
                // letting the player move again, and ClosedHit is broadcast.
                C_TempData.Battle.EffectLock = false;

                ChessLock = false;

                C_MsgEvent.SendMessage(EnumEvenKey.HitDamge,
                new EvenK_V("ClosedHit", 0));
            }
            else
            {
                // Effects remain, so the next head is dispatched; for effects other than type 1
                // this re-enters this method synchronously.
                ChessEffectSeed();
            }

            //棋子技能消除
            StartCoroutine(RemoveChessSkill());
        }




        /// <summary>
        /// 玩家开始移动棋盘触发棋局战斗
        /// </summary>
        /// <param name="mod">移动方向</param>
        private void PlayerMazeMove(int mod)
        {
            // Ignored while a previous move or its effects are still being resolved; the checks
            // below also drop input during scene loading and unfinished Boss waves.
            if (ChessLock) return;

            //加载剧情或者加载场景中
            if (C_TempData.Battle.MoveSceneLock)
            {
                return;
            }

            //Boss波次的未战斗完成阻断棋子移动
            if (C_TempData.Battle.BossWaitLock)
            {
                return;
            }

            //MoveLock 方向指定标识符
            if (MoveLock != -1)
            {
                // With a forced direction set, any other direction is dropped; the matching one
                // clears the lock and notifies the NewPLayer listeners.
                if (MoveLock != mod)
                {
                    return;
                }
                else
                {
                    MoveLock = -1;

                    //解除指定方向
                    C_MsgEvent.SendMessage(EnumEvenKey.NewPLayer,
                    new EvenK_V("PlayerMove", 0));
                }
            }

            // Set before anything moves, so a second move message arriving during the 0.2 s tween
            // is rejected.
            ChessLock = true;

            //List存储在前的棋子对象
            List<ChessData> lis_ChessIndex = new List<ChessData>();
            // Merge pairs are rebuilt for each move; MoveChess appends to this list and MergeChess
            // consumes it after the tween.
            Lis_ChessMerge = new List<ChessMerge>();
            //根据移动方向 列表化方向最前端的棋子音乐无法移动再移动棋子影响棋局
            foreach (KeyValuePair<Transform, ChessData> item in Dic_Chess_Obj)
            {
                // Pieces are sorted so the one nearest the edge they move toward goes first.
                // Because MoveChess updates coordinates immediately, each later piece sees the
                // cell ahead already vacated. Example moving up (0) with pieces at Y=1 and Y=2 in
                // one column: Y=2 moves to 3 first, freeing Y=2 for the other piece.
                IndexList(lis_ChessIndex, item.Value, mod);
            }

            //移动棋子
            foreach (ChessData item in lis_ChessIndex)
            {
                // Each piece moves at most one cell per move.
                MoveChess(item.Obj, Dic_Chess_Obj[item.Obj], mod);
            }

            // Spawning and merging wait in MoveChessEnd until the tween has finished.
            StartCoroutine(MoveChessEnd(mod));
        }

        //移动棋子
        private void MoveChess(Transform chess, ChessData data, int mod)
        {
            //棋子不存在的体力值是0 不可以移动
            if (C_CfgData.DataCfg_ChessData[data._Id].Move == 0) return;

            // Direction codes: 0 raises Y, 1 lowers Y, 2 lowers X, 3 raises X; any other code
            // leaves the target at (0,0).
            int targetX = 0;
            int targetY = 0;

            //判定四个方向
            switch (mod)
            {
                //上 
                case 0:
                    targetX = data._X;
                    targetY = data._Y + 1;
                    break;
                //下
                case 1:
                    targetX = data._X;
                    targetY = data._Y - 1;
                    break;
                //左
                case 2:
                    targetX = data._X - 1;
                    targetY = data._Y;
                    break;
                //右
                case 3:
                    targetX = data._X + 1;
                    targetY = data._Y;
                    break;
                default: break;
            }

            //判定是否超过边界
            if (targetX > MazeMax_X || targetX < 0) return;
            // A target outside 0..Max keeps the piece in place, and no merge is recorded.
            if (targetY > MazeMax_Y || targetY < 0) return;

            //判定是否有棋子
            Transform targetObj = FindChess(targetX, targetY);
            // An occupied target either blocks the move or becomes a merge; both pieces then share
            // the cell until MergeChess removes one.
            if (targetObj != null)
            {
                //如果棋子体力值是0并且列表存在棋子不可以移动
                if (C_CfgData.DataCfg_ChessData[Dic_Chess_Obj[targetObj]._Id].Move == 0) return;

                //地雷右边为银怒可以合并
                if (Dic_Chess_Obj[targetObj]._Id != data._Id && Dic_Chess_Obj[targetObj]._Id != 1 && data._Id != 1) return;

                // When the mover has id 1 it is kept (Obj) and the target is absorbed (ObjTar);
                // otherwise the target is kept. So in a mixed pair the id-1 piece always survives.
                if (data._Id == 1)
                {
                    Lis_ChessMerge.Add(new ChessMerge(chess, targetObj));
                }
                else
                {
                    Lis_ChessMerge.Add(new ChessMerge(targetObj, chess));
                }
            }

            //棋子移动
            chess.GetComponent<RectTransform>().DOLocalMove((PosToRect(new Vector2Int(targetX, targetY))), 0.2f, false);

            //棋子数据更新
            data._X = targetX;
            // Data is updated right away, before the 0.2 s tween ends, so later MoveChess calls in
            // the same move use the new cell.
            data._Y = targetY;
        }

        //棋子移动结束后的刷新
        private IEnumerator MoveChessEnd(int mod)
        {
            // Matches the 0.2 s tween, so spawning and merging happen after the pieces land.
            yield return new WaitForSeconds(0.2f);

            int spawnChess = 1;

            // M_Chess acts as a probability: at 0.25 a second piece spawns on about one move in
            // four; values of 1 or more always spawn two.
            if (C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.M_Chess) >= Random.Range(0f, 1f))
            {
                spawnChess += 1;
            }

            // New pieces appear on the edge the board moved away from. They are placed before
            // merging, so cells held by pieces still paired for a merge count as occupied.
            SpawnChess(mod, spawnChess);

            // MergeChess rebuilds List_ChessEffect. An empty result ends the move at once;
            // otherwise EffectLock is raised and effects are dispatched one by one, keeping
            // ChessLock set until ChessEffectReceipt drains the queue.
            MergeChess();
            if (List_ChessEffect.Count == 0)
            {
                ChessLock = false;
            }
            else
            {
                C_TempData.Battle.EffectLock = true;
                ChessEffectSeed();
            }
        }


        /// <summary>
        /// 迷宫刷新棋子
        /// </summary>
        /// <param name="mod">方向</param>
        /// 
        private void SpawnChess(int mod, int num = 1, int chessType = 0,bool Effect = false)
        {
            //列出四个方向可以刷新棋子的格子
            List<Vector2Int> spawnChessPos = SpawnChessPos(mod);

            // chessType 0 means a random id is picked for each piece; any other value places that
            // exact id. num is capped by the free cells, so on a full edge nothing spawns.
            int chessId = chessType;

            num = Mathf.Min(spawnChessPos.Count, num);

            for (int i = 0; i < num; i++)
            {
                if (chessType == 0)
                {
                    chessId = SpawnChessId();
                }

                // Random.Range with ints excludes the upper bound, so the index is always valid;
                // the chosen cell is then removed, so two pieces never share a spawn cell.
                int spawnIndex = Random.Range(0, spawnChessPos.Count);
                Vector2Int spawnPos = spawnChessPos[spawnIndex];

                ShowChess(spawnPos, chessId);

                spawnChessPos.RemoveAt(spawnIndex);

                if (Effect)
                {
                    // With Effect set, the up visual plays at each placed cell; message-driven
                    // additions pass it, while normal move spawns do not.
                    ChessEvenEffect(spawnPos.x, spawnPos.y);
                }
            }
        }


        //特殊棋局
        private void NewPLayerMaze()
        {
            // Fixed opening layout, used instead of three random pieces when the player's
            // m_NewPlayer list contains the level id.
            ShowChess(new Vector2Int(3, 1), 2);
            ShowChess(new Vector2Int(2, 1), 2);
            ShowChess(new Vector2Int(3, 0), 1);
        }

        //随机生成棋子Id
        private int SpawnChessId()
        {
            //判定棋子是否保底
            if (ChessFairyShow)
            {
                // The guaranteed piece takes priority over every other rule and the flag is
                // consumed, so only the next random spawn after three UpDataTime ticks becomes id
                // 10.
                int fairyChessId = 10;
                ChessFairyShow = false;

                return fairyChessId;
            }

            // Candidate ids: 2 and 3 always; 1 always from world level 10, otherwise only while
            // the board has few id-1 pieces. Example: at world level 3 with two id-1 pieces on the
            // board the candidates are just 2 and 3; at level 7 the same board still adds 1.
            List<int> chessIds = new List<int>();



            //银怒数量为n 进行权重随机
            if (C_PlayerData._World._Data.m_Level.m_Id >= 10)
            {
                chessIds.Add(1);
            }
            else
            {
                int unityCount = 0;
                foreach (var item in Dic_Chess_Obj)
                {
                    if (item.Value._Id == 1)
                    {
                        unityCount++;
                    }
                }
                //银怒权重设计
                if (C_PlayerData._World._Data.m_Level.m_Id < 5)
                {
                    if (unityCount <= 1)
                    {
                        chessIds.Add(1);
                    }
                }
                else
                {
                    if (unityCount <= 2)
                    {
                        chessIds.Add(1);
                    }
                }

            }






            chessIds.Add(2);
            chessIds.Add(3);

            // One entry is taken from the candidates; the id-1 cap above is what limits id-1
            // pieces on early world levels.
            return C_RandSeed.Array_RandSelet(chessIds, false, 1)[0];
        }

        //判断棋局刷新位置
        private List<Vector2Int> SpawnChessPos(int mod)
        {
            // Modes 0-3 return empty cells on the edge opposite the move: moving up fills row Y=0,
            // and moving left fills column X=MazeMax_X. Mode 4 returns empty inner cells, which on
            // a 4x4 board are (1,1), (1,2), (2,1) and (2,2). Mode 5 returns every empty cell, and
            // any other mode returns an empty list.
            List<Vector2Int> list_Spawn = new List<Vector2Int>();

            switch (mod)
            {

                case 0:
                    for (int i = 0; i <= MazeMax_X; i++)
                    {
                        if (FindChess(i, 0) == null)
                        {
                            list_Spawn.Add(new Vector2Int(i, 0));
                        }
                    }
                    break;
                case 1:
                    for (int i = 0; i <= MazeMax_X; i++)
                    {
                        if (FindChess(i, MazeMax_Y) == null)
                        {
                            list_Spawn.Add(new Vector2Int(i, MazeMax_Y));
                        }
                    }
                    break;
                case 2:
                    for (int i = 0; i <= MazeMax_Y; i++)
                    {
                        if (FindChess(MazeMax_X, i) == null)
                        {
                            list_Spawn.Add(new Vector2Int(MazeMax_X, i));
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i <= MazeMax_Y; i++)
                    {
                        if (FindChess(0, i) == null)
                        {
                            list_Spawn.Add(new Vector2Int(0, i));
                        }
                    }
                    break;
                case 4:
                    for (int i = 1; i < MazeMax_X; i++)
                    {
                        for (int i2 = 1; i2 < MazeMax_Y; i2++)
                        {
                            list_Spawn.Add(new Vector2Int(i, i2));
                        }
                    }

                    foreach (KeyValuePair<Transform, ChessData> item in Dic_Chess_Obj)
                    {
                        // Removal by value works because Vector2Int compares by coordinates, so
                        // occupied cells drop out of the candidate list.
                        list_Spawn.Remove(new Vector2Int(item.Value._X, item.Value._Y));
                    }

                    break;
                case 5:
                    for (int i = 0; i <= MazeMax_X; i++)
                    {
                        for (int i2 = 0; i2 <= MazeMax_Y; i2++)
                        {
                            list_Spawn.Add(new Vector2Int(i, i2));
                        }
                    }

                    foreach (KeyValuePair<Transform, ChessData> item in Dic_Chess_Obj)
                    {
                        list_Spawn.Remove(new Vector2Int(item.Value._X, item.Value._Y));
                    }

                    break;
            }

            return list_Spawn;
        }

        //实例化棋子
        private void ShowChess(Vector2Int pos, int ChessId)
        {

            // The prefab name comes from the piece config, so ChessId must exist in
            // DataCfg_ChessData.
            Transform chess = C_ObjectPool.SpawnObjByName(C_CfgData.DataCfg_ChessData[ChessId].Prefab, MazeTra, PosToRect(pos));

            // Position, rotation and scale are set explicitly after spawning, so the piece sits
            // exactly on its cell with no rotation and unit scale.
            chess.GetComponent<RectTransform>().anchoredPosition = PosToRect(pos);
            chess.eulerAngles = Vector3.zero;
            chess.localScale = Vector3.one;

            //数据创建 字典存储
            //棋子默认银怒1
            //棋子数据生成以及世界等级关系
            int _Num = 1;

            //棋子体力值
            int _BlessNum = -1;
            // -1 marks a piece with no bless or furious counter, and ShowChessNum skips those UI
            // parts; only id 1 starts both at 0.
            int _FuriousNum = -1;

            if (ChessId == 1)
            {
                // Starting counts come from a battle attribute for each id; ids above 4 keep 1.
                _Num = C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_UnityBase);
                _BlessNum = 0;
                _FuriousNum = 0;
            }
            else if (ChessId == 2)
            {
                _Num = C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordBase);
            }
            else if (ChessId == 3)
            {
                _Num = C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessBase);
            }
            else if (ChessId == 4)
            {
                _Num = C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousBase);
            }

            // Dictionary.Add throws if the Transform is already a key, so each spawned object must
            // be new to the board.
            Dic_Chess_Obj.Add(chess, new ChessData(chess, ChessId, pos, _Num, _BlessNum, _FuriousNum));

            //棋子数值的UI展示
            ShowChessNum(chess);
        }

        //棋子合并判定
        private void MergeChess()
        {
            //棋子战斗效果初始化
            List_ChessEffect = new List<ChessEffect>();

            // Each pair keeps Obj and absorbs ObjTar. Same-id pairs, and id-1 pieces absorbing id
            // 3 or 4, add values capped by the matching Max attribute; any other pair queues an
            // effect from ObjTar's config. Example: two id-1 pieces holding 3 and 2 under
            // M_UnityMax 4 leave one piece with min(4, 5) = 4.
            for (int i = 0; i < Lis_ChessMerge.Count; i++)
            {

                //合并两个棋子的数据
                ChessData chessOne = Dic_Chess_Obj[Lis_ChessMerge[i].Obj];
                ChessData chessTwo = Dic_Chess_Obj[Lis_ChessMerge[i].ObjTar];

                // Config is read for the absorbed piece, so its AddType and Save decide the effect
                // and whether the kept piece survives.
                Cfg_ChessData cfg_Chess = C_CfgData.DataCfg_ChessData[chessTwo._Id];

                //合并生命数值
                //开怒必须是地雷w

                // 如果两个棋子一样，棋子属于(祝福棋子||激怒棋子)
                if (chessOne._Id == chessTwo._Id || chessTwo._Id == 3 || chessTwo._Id == 4)
                {
                    if (chessOne._Id == 1 && chessTwo._Id == 1)
                    {
                        chessOne._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_UnityMax), chessOne._Num + chessTwo._Num);
                        chessOne._BlessNum = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessMax), chessOne._BlessNum + chessTwo._BlessNum);
                        chessOne._FuriousNum = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousMax), chessOne._FuriousNum + chessTwo._FuriousNum);
                    }
                    else if (chessOne._Id == 1 && chessTwo._Id == 3)
                    {
                        // An id-1 piece absorbing id 3 turns that piece's count into its bless
                        // counter; id 4 below feeds the furious counter the same way.
                        chessOne._BlessNum = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessMax), chessOne._BlessNum + chessTwo._Num);
                    }
                    else if (chessOne._Id == 1 && chessTwo._Id == 4)
                    {
                        chessOne._FuriousNum = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousMax), chessOne._FuriousNum + chessTwo._Num);
                    }
                    else if (chessOne._Id == 2)
                    {
                        chessOne._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordMax), chessOne._Num + chessTwo._Num);
                    }
                    else if (chessOne._Id == 3)
                    {
                        chessOne._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessMax), chessOne._Num + chessTwo._Num);
                    }
                    else if (chessOne._Id == 4)
                    {
                        chessOne._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousMax), chessOne._Num + chessTwo._Num);
                    }


                    //数值展示更新
                    ShowChessNum(Lis_ChessMerge[i].Obj);
                }
                else
                {
                    // Reached for pairs that MoveChess allowed because the kept side has id 1
                    // while the other is neither 1, 3 nor 4. AddType 1 carries both counts plus
                    // the kept piece's bless and furious values; other types carry only the type.
                    int effectType = cfg_Chess.AddType;

                    if (effectType == 1)
                    {
                        //唯一效果
                        List_ChessEffect.Add(new ChessEffect(1, chessOne._Num, chessTwo._Num,
                            chessOne._BlessNum, chessOne._FuriousNum));
                    }
                    else
                    {
                        List_ChessEffect.Add(new ChessEffect(cfg_Chess.AddType));
                    }

                    //隐藏棋子技能特效的生成
                    SpawnChessSkill(chessTwo._X, chessTwo._Y);

                    //消除棋子
                    if (cfg_Chess.Save == 0)
                    {
                        // With Save 0 the kept piece is removed as well, so the meeting clears
                        // both pieces; the absorbed piece is removed after this branch in every
                        // case.
                        RemoveChess(Lis_ChessMerge[i].Obj);
                    }

                }




                //消除棋子
                RemoveChess(Lis_ChessMerge[i].ObjTar);
            }
        }

        //特效播放列表
        private List<Transform> List_ChessSkill = new List<Transform>();

        /// <summary>
        /// Skill visuals are queued in order, so RemoveChessSkill can retire them oldest first, one
        /// per ChessEffectReceipt call.
        /// </summary>
        private void SpawnChessSkill(int _x, int _y)
        {
            Transform skillEffect = C_ObjectPool.SpawnObjByName("13_Chess/MazeUI_ChessSkill", MazeTra, Vector3.zero);
            skillEffect.GetComponent<RectTransform>().anchoredPosition = PosToRect(new Vector2Int(_x, _y));
            skillEffect.eulerAngles = Vector3.zero;
            skillEffect.localScale = Vector3.one;

            //加入列表
            List_ChessSkill.Add(skillEffect);
        }

        /// <summary>
        /// Takes the oldest visual out of the list immediately, then returns it to the pool 0.5 s
        /// later; with an empty list it does nothing.
        /// </summary>
        private IEnumerator RemoveChessSkill()
        {
            //超级延迟消除
            if (List_ChessSkill.Count > 0)
            {
                Transform skill = List_ChessSkill[0];
                List_ChessSkill.Remove(skill);

                yield return new WaitForSeconds(0.5f);
                C_ObjectPool.DeSpawn(skill);
            }
        }

        //棋盘棋子字典

        private Dictionary<Transform, ChessData> Dic_Chess_Obj = new Dictionary<Transform, ChessData>();

        //棋局战斗合并

        private List<ChessMerge> Lis_ChessMerge = new List<ChessMerge>();

        //棋局战斗效果

        private List<ChessEffect> List_ChessEffect = new List<ChessEffect>();

        /// <summary>
        /// Dispatches only the head of the queue. Type 1 goes to the battle manager and waits for a
        /// ChessEffectFinish reply. Other types are announced as world events and acknowledged at
        /// once through ChessEffectReceipt, so a run of them drains synchronously until a type-1
        /// effect or the end of the queue.
        /// </summary>
        private void ChessEffectSeed()
        {
            if (List_ChessEffect.Count == 0)
            {
                return;
            }

            if (List_ChessEffect[0].EffectType == 1)
            {
                C_MsgEvent.SendMessage(EnumEvenKey.BattleManager,
                new EvenK_V("ChessHitEffect", List_ChessEffect[0]));
            }
            else
            {
                C_MsgEvent.SendMessage(EnumEvenKey.WorldEven,
                    new EvenK_V("WorldEven", List_ChessEffect[0].EffectType));
                ChessEffectReceipt(List_ChessEffect[0].EffectType);
            }


        }

        //棋局清空

        private void ClearMaze()
        {
            // Returns every piece and skill visual to the pool, then empties the board dictionary
            // and the skill list.
            foreach (var item in Dic_Chess_Obj)
            {
                C_ObjectPool.DeSpawn(item.Key);
            }

            foreach (Transform item in List_ChessSkill)
            {
                C_ObjectPool.DeSpawn(item);
            }

            Dic_Chess_Obj.Clear();
            List_ChessSkill.Clear();
        }

        //移动排序

        private void IndexList(List<ChessData> chess_Data, ChessData value, int mod)
        {
            // Insertion sort by the coordinate facing the move: mode 0 puts larger Y first, 1
            // smaller Y, 2 smaller X, 3 larger X. A value goes before the first entry it strictly
            // beats, so ties keep arrival order; other modes always append. Example for mode 3
            // with X values 1, 3, 2 arriving in that order: [1] → [3,1] → [3,2,1].
            if (chess_Data.Count == 0)
            {
                chess_Data.Add(value);
                return;
            }

            for (int i = 0; i < chess_Data.Count; i++)
            {
                switch (mod)
                {

                    case 0:
                        if (value._Y > chess_Data[i]._Y)
                        {
                            chess_Data.Insert(i, value);
                            return;
                        }
                        break;
                    case 1:
                        if (value._Y < chess_Data[i]._Y)
                        {
                            chess_Data.Insert(i, value);
                            return;
                        }
                        break;
                    case 2:
                        if (value._X < chess_Data[i]._X)
                        {
                            chess_Data.Insert(i, value);
                            return;
                        }
                        break;
                    case 3:
                        if (value._X > chess_Data[i]._X)
                        {
                            chess_Data.Insert(i, value);
                            return;
                        }
                        break;
                    default: break;
                }

            }

            chess_Data.Add(value);
        }

        //棋子消除符文技能方法
        //delete some chess

        private void ChessNumLose(int chessType)
        {
            // Affects only the first matching piece in dictionary order: its count drops by one,
            // or it is removed when the count is 1 or less. The return right after the change also
            // stops the enumeration, which must not continue once RemoveChess has altered the
            // dictionary.
            foreach (var item in Dic_Chess_Obj)
            {
                if (item.Value._Id == chessType)
                {
                    if (item.Value._Num > 1)
                    {
                        item.Value._Num--;
                        ShowChessNum(item.Key);
                    }
                    else
                    {
                        RemoveChess(item.Key);
                    }

                    // The pair still holds the ChessData, so the position stays readable after the
                    // piece was removed.
                    ChessEvenEffect(item.Value._X, item.Value._Y);

                    return;
                }
            }
        }

        /// <summary>
        /// Collects every piece of the type first. With Add and none present, one is spawned on an
        /// empty cell; because the list was built before that spawn, the new piece is not raised in
        /// the same call. Otherwise one random matching piece gains its type's Base attribute,
        /// capped at Max; type 5 has no branch, so it is only redrawn with the up visual.
        /// </summary>
        private void ChessUpOrAdd(int chessType, bool Add = false)
        {
            List<Transform> transforms = new List<Transform>();

            foreach (var item in Dic_Chess_Obj)
            {
                if (item.Value._Id == chessType)
                {
                    transforms.Add(item.Key);
                }
            }

            if (Add)
            {
                if (transforms.Count == 0)
                {
                    SpawnChess(5, 1, chessType, true);
                }
            }

            if (transforms.Count != 0)
            {
                Transform key = C_RandSeed.Array_RandSelet(transforms, false, 1)[0];

                ChessData chessData = Dic_Chess_Obj[key];

                if (chessType == 1)
                {
                    chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_UnityMax), chessData._Num + C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_UnityBase));
                }
                else if (chessType == 2)
                {
                    chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordMax), chessData._Num + C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordBase));
                }
                else if (chessType == 3)
                {
                    chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessMax), chessData._Num + C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessBase));
                }
                else if (chessType == 4)
                {
                    chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousMax), chessData._Num + C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousBase));
                }

                ShowChessNum(key);

                ChessEvenEffect(chessData._X, chessData._Y);
            }
        }

        /// <summary>
        /// Plays the up visual at a cell; the object is not added to List_ChessSkill.
        /// </summary>
        private void ChessEvenEffect(int x, int y)
        {
            Transform skillEffect = C_ObjectPool.SpawnObjByName("13_Chess/MazeUI_ChessUp", MazeTra, Vector3.zero);
            skillEffect.GetComponent<RectTransform>().anchoredPosition = PosToRect(new Vector2Int(x, y));
            skillEffect.eulerAngles = Vector3.zero;
            skillEffect.localScale = Vector3.one;
        }

        /// <summary>
        /// Chooses one random piece with id below 5 and adds UpNum to its count, capped by its
        /// type's Max; with no such piece nothing happens.
        /// </summary>
        private void ChessUpNum(int UpNum)
        {
            List<Transform> transforms = new List<Transform>();
            foreach (var item in Dic_Chess_Obj)
            {
                if (item.Value._Id < 5)
                {
                    transforms.Add(item.Key);
                }
            }
            if (transforms.Count == 0)
            {
                return;
            }

            Transform chess = C_RandSeed.Array_RandSelet(transforms, false, 1)[0];

            ChessData chessData = Dic_Chess_Obj[chess];

            if (chessData._Id == 1)
            {
                chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_UnityMax), chessData._Num + UpNum);
            }
            else if (chessData._Id == 2)
            {
                chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordMax), chessData._Num + UpNum);
            }
            else if (chessData._Id == 3)
            {
                chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_BlessMax), chessData._Num + UpNum);
            }
            else if (chessData._Id == 4)
            {
                chessData._Num = Mathf.Min(C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_FuriousMax), chessData._Num + UpNum);
            }

            ShowChessNum(chess);
            ChessEvenEffect(chessData._X, chessData._Y);
        }
        //棋子消除

        private void RemoveChess(Transform chess)
        {
            // Removes the board entry and returns the object to the pool; callers enumerating
            // Dic_Chess_Obj must stop right after.
            Dic_Chess_Obj.Remove(chess);
            C_ObjectPool.DeSpawn(chess);
        }

        //制造棋子数值UI
        private void ShowChessNum(Transform chess)
        {

            // Redraws a piece's labels from its data; the main number is hidden when it is 1 and
            // shown otherwise.
            Transform tra_ChessNum = UnityHelps.FindTheChild(chess.gameObject, "num");
            int number = Dic_Chess_Obj[chess]._Num;
            int Bless = Dic_Chess_Obj[chess]._BlessNum;
            int Furious = Dic_Chess_Obj[chess]._FuriousNum;

            if (tra_ChessNum != null)
            {
                //银怒棋子 数字为1不显示银怒棋子
                if (number == 1)
                {
                    tra_ChessNum.GetComponent<Text>().enabled = false;
                }
                else
                {
                    tra_ChessNum.GetComponent<Text>().enabled = true;
                    tra_ChessNum.GetComponent<Text>().text = number.ToString();
                }
            }

            // Bless UI is handled only for counters of 0 or above, which ShowChess sets only for
            // id 1. At 0 the icon and number are hidden, at 1 only the icon shows, and at 2 or
            // more both show. Furious below follows the same rule.
            if (Bless >= 0)
            {
                //祝福棋子
                Transform BlessUI = UnityHelps.FindTheChild(chess.gameObject, "Bless");
                Transform tra_ChessBlessNum = UnityHelps.FindTheChild(chess.gameObject, "Blessnum");

                if (Bless == 0)
                {
                    BlessUI.gameObject.SetActive(false);
                    tra_ChessBlessNum.gameObject.SetActive(false);
                }
                else
                {
                    BlessUI.gameObject.SetActive(true);
                    if (Bless > 1)
                    {
                        tra_ChessBlessNum.GetComponent<Text>().text = Bless.ToString();
                        tra_ChessBlessNum.gameObject.SetActive(true);
                    }
                    else
                    {
                        tra_ChessBlessNum.gameObject.SetActive(false);
                    }
                }
            }

            if (Furious >= 0)
            {
                //激怒棋子
                Transform FuriousUI = UnityHelps.FindTheChild(chess.gameObject, "Furious");
                Transform tra_ChessFuriousNum = UnityHelps.FindTheChild(chess.gameObject, "Furiousnum");

                if (Furious == 0)
                {
                    FuriousUI.gameObject.SetActive(false);
                    tra_ChessFuriousNum.gameObject.SetActive(false);
                }
                else
                {
                    FuriousUI.gameObject.SetActive(true);
                    if (Furious > 1)
                    {
                        tra_ChessFuriousNum.GetComponent<Text>().text = Furious.ToString();
                        tra_ChessFuriousNum.gameObject.SetActive(true);
                    }
                    else
                    {
                        tra_ChessFuriousNum.gameObject.SetActive(false);
                    }
                }
            }




        }

        //判断重复棋子

        private Transform FindChess(int _x, int _y)
        {
            // Linear scan over the board; returns null for an empty cell. While a merge pair
            // shares a cell, whichever piece comes first in the dictionary's enumeration is
            // returned.
            foreach (KeyValuePair<Transform, ChessData> item in Dic_Chess_Obj)
            {
                if (item.Value._X == _x && item.Value._Y == _y)
                {
                    return item.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// 2维数组坐标转换成RectT
        /// </summary>
        private Vector2 PosToRect(Vector2Int pos)
        {

            // Maps grid cells to anchored positions 200 apart, centred on the board root: indices
            // 0..3 give -300, -100, 100 and 300, so (3,1) becomes (300, -100).
            int x = -300;
            int y = -300;
            int cellSize = 200;

            return new Vector2(x + pos.x * cellSize, y + pos.y * cellSize);
        }


        //MOVE的标识符指定方向
        private int MoveLock = -1;

    }
}
