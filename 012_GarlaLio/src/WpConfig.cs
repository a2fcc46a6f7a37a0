using System;
using System.Data.SqlServerCe;
using System.Windows;
using LinqToDB;
using Newtonsoft.Json;
using MinoTia;

namespace GarlaLio
{
    /// <summary>
    /// 단일 인스턴스 패턴의 예시 
    /// </summary>
    public sealed class WpConfig
    {
        // Singleton 인스턴스, volatile 로 최신 값 보장
        private static volatile WpConfig instance;

        // 스레드 동기화에 사용되는 잠금 객체 (LOCK 과 비슷한 역할)
        private static object syncRoot = new Object();

        // 외부에서 인스턴스 생성을 막기 위해 생성자를 숨김 
        private WpConfig() { }

        // 인스턴스를 반환하는 프로퍼티 
        public static WpConfig Instance
        {
            // Once set, the outer check skips locking entirely.
            get
            {
                // Double-Check Locking 패턴
                if (instance == null)
                {
                    // 스레드 안전을 위해 lock 사용
                    lock (syncRoot)
                    {
                        // Re-checked under the lock because another thread may have created the
                        // instance after the outer check; without it, two instances could be
                        // built.
                        if (instance == null)
                        {
                            instance = new WpConfig();
                        }
                    }
                }
                return instance;
            }
        }

    }
}
