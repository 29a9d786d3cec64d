namespace PowerPoint2010AddIn
{
    /// <summary>
    /// アドイン共通の定数
    /// </summary>
    public static class GlobalParameters
    {
        /// <summary>
        /// エラー番号（fGlobalErrorId）。ErrorMsgDisplay がこの番号で表示文を選ぶ。
        /// </summary>
        public enum ErrorValues
        {
            DocumentNotOpen = 0,        // 開かれているプレゼンテーションがない
            NothingSelected = 1,        // 未選択
            CaretOnly = 2,              // キャレットのみ（０バイト選択）
            NeedToSelectText = 3,       // テキストの選択が必要
            Untranslatable = 4,         // 翻訳できない選択
            TranslatorLoadupFailed = 5, // 翻訳モジュールの起動失敗
            ProcessError = 6,           // 翻訳処理中のエラー
            UserCanceled = 7,           // ユーザによる中断
            ShapesMustBeSelected = 8,   // 文章だけを選択
            PopupModeNotAvailable = 9,  // スライド一覧表示ではポップアップ翻訳不可
        }
    }
}
