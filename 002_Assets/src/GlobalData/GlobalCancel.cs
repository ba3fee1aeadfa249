/*
 * Keeps one shared CancellationTokenSource per TockenType in a static dictionary, so separate
 * systems can cancel or renew all work tied to one category. Init creates a source for every enum
 * value, and GetCancellationToken and TockenIsCancleRequested also create missing entries on
 * demand. The reset methods differ: ResetTocken and the two ResetAnd... methods cancel the old
 * source before replacing it, while ResetCancle only disposes it. Dispose cancels and disposes
 * every source and empties the dictionary.
 */
using System.Collections.Generic;
using System.Threading;

    public class GlobalCancel 
    {
        /// <summary>
        /// Each value is an independently cancellable category, and Init enumerates all of them.
        /// </summary>
        public enum TockenType
        {
            Scene, 
            Item,PlayerControl,NetWork,LoadGame,Other,
            NowScene,UI,Fx,Bullet,Buff,Main
        }

        public static void Init()
        {
            foreach (TockenType type in System.Enum.GetValues(typeof(TockenType)))
            {
                ResetCancle(type);
            }
        }

        public static void Dispose()
        {
            foreach (var cancle in CancelTockens.Values)
            {
                cancle.Cancel();
                cancle.Dispose();
            }
            CancelTockens.Clear();
        }

        /// <summary>
        /// Defaults to NowScene. The token belongs to the source current at call time, so a token
        /// taken before a reset stays tied to the old source; callers must fetch again after a
        /// reset.
        /// </summary>
        public static CancellationToken GetTocken(TockenType tockenType = TockenType.NowScene)
        {
            return GetCancellationToken(tockenType).Token;
        }

        public static bool GetNotCancle(TockenType tockenType)
        {
            return !TockenIsCancleRequested(tockenType);
        }

        /// <summary>
        /// Reset methods replace entries rather than mutate them, so a source reference held across
        /// a reset goes stale.
        /// </summary>
        public static Dictionary<TockenType, CancellationTokenSource> CancelTockens = new Dictionary<TockenType, CancellationTokenSource> ();
        /// <summary>
        /// A missing key is a no-op, and a null value is tolerated. The source is not replaced, so
        /// later GetTocken calls return an already cancelled token until a reset.
        /// </summary>
        public static void Cancel(TockenType tocken)
        {
            if (CancelTockens.ContainsKey(tocken))
            {                 
                    CancelTockens[tocken]?.Cancel();
            }

        }

        /// <summary>
        /// 重设令牌
        /// </summary>
        public static void ResetTocken(TockenType type)
        {
            if (CancelTockens.ContainsKey(type))
            {
                var token = CancelTockens[type];
                // Cancelling before disposing lets holders of the old token observe cancellation.
                token.Cancel();
                token.Dispose();
                CancelTockens[type] = new CancellationTokenSource();
            }
            else
            {
                CancelTockens[type] = new CancellationTokenSource() ;
            }
        }

        public static bool ResetAndGetTockenIsAnyCancellationRequested(TockenType type)
        {
            if(CancelTockens.ContainsKey(type))
            {
                CancellationTokenSource token = CancelTockens [type];
                token.Cancel();
                token.Dispose();
            }
            // The fresh source has never been cancelled, so the returned flag is false.
            CancelTockens[type] =new CancellationTokenSource();
            return CancelTockens[type].IsCancellationRequested;
        }

        public static void ResetCancle(TockenType type)
        {
            if(CancelTockens.ContainsKey(type))
            {
                // Disposes without cancelling, so code waiting on the old token is not signalled.
                CancelTockens[type]?.Dispose();
                CancelTockens[type] = new CancellationTokenSource();
            }
            else
            {
                CancelTockens[type] = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// Same as Cancel, but the value is dereferenced without a null check.
        /// </summary>
        public static void CancelTocken(TockenType tockenType)
        {
            if (CancelTockens.ContainsKey(tockenType))
            {
                CancellationTokenSource cancle = CancelTockens[tockenType];
               cancle.Cancel();
            }
           
        }
        public static CancellationTokenSource GetCancellationToken(TockenType tockenType)
        {
            if (CancelTockens.ContainsKey(tockenType))
            {
                CancellationTokenSource cancle = CancelTockens[tockenType];
                return cancle;
            }
            else
            {
                // Lazily creates and stores a source, so this never returns null.
                CancellationTokenSource cancle = new CancellationTokenSource();
                CancelTockens[tockenType] = cancle;
                return cancle;
            }


        }

        /// <summary>
        /// 获取令牌是否应该结束
        /// </summary>
        public static bool ResetTockenAndIsCancleRequested(TockenType tockenType)
        {
            // Same steps as ResetAndGetTockenIsAnyCancellationRequested; the returned flag comes
            // from a new source and is false.
            if (CancelTockens.ContainsKey(tockenType))
            {
                var token = CancelTockens[tockenType];
                token.Cancel();
                token.Dispose();
            }
            CancelTockens[tockenType] = new CancellationTokenSource();
            return CancelTockens[tockenType].IsCancellationRequested;
        }
        /// <summary>
        /// 获取令牌是否应该结束
        /// </summary>
        public static bool TockenIsCancleRequested(TockenType tockenType)
        {
            if(CancelTockens.ContainsKey(tockenType))
            {
                return CancelTockens[tockenType].IsCancellationRequested;
            }
            else
            {
                // Asking about an unknown type registers a new source and reports false.
                CancelTockens[tockenType] = new CancellationTokenSource();
                return CancelTockens[tockenType].IsCancellationRequested;
            }
            
        }

      
    }
