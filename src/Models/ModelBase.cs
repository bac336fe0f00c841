using System.Reactive.Disposables;

namespace MyNote.Models
{
    /// <summary>
    /// モデルの基底クラス。購読をまとめて登録し、終了時にまとめて解放する
    /// </summary>
    internal abstract class ModelBase : IDisposable
    {
        /// <summary>
        /// Subclasses register subscriptions here with AddTo.
        /// </summary>
        protected CompositeDisposable Disposables { get; } = new CompositeDisposable();

        /// <summary>
        /// 解放処理（App.OnExitから呼ばれる）
        /// </summary>
        public void Dispose()
        {
            // Items added after this call are disposed at once by CompositeDisposable.
            Disposables.Dispose();
        }
    }
}
