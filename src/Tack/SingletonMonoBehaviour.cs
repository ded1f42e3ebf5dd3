using UnityEngine;

namespace Tack
{
	/// <summary>
	/// シングルトンを作成の助けするクラス
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        protected static T instance;

        /// <summary>
        /// シングルトンインスタンスを返す
        /// </summary>
        public static T Instance
        {
            get
            {
                // When no instance exists, this creates a new GameObject named after T. Its
                // inspector fields are left empty.
                if (instance == null)
                {
                    //見つからなければ作る
                    var obj = new GameObject(typeof(T).ToString());
                    instance = obj.AddComponent<T>();

                    // The full type name is used: "ObroLin.ADService" gives 9, so the object
                    // persists. A name starting with "Service" gives 0 and does not.
                    if (typeof(T).ToString().IndexOf("Service") > 0) {
                        DontDestroyOnLoad (instance);
                    }
                }

                return instance;
            }
        }

        void Awake()
        {
            // A later instance leaves the first one as Instance and is not destroyed.
            if (instance == null)
            {
                instance = this as T;

                if (typeof(T).ToString().IndexOf("Service") > 0) {
                    DontDestroyOnLoad (instance);
                }

            }
        }
    }
}
