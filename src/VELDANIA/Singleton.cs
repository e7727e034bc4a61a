/*
 * Creates one shared instance of T on first access to Instance, with a lock and a second null
 * check so concurrent first calls still create only one.
 */
using System;

/// <summary>
/// Singleton Class.
/// </summary>
namespace VELDANIA {
    public class Singleton<T> where T : class {

        public Singleton() {
        }

        private static object _lock = new object();
        private static volatile T _instance = null;

        public static T Instance {
            get {
                if( null == _instance ) {
                    CreateInstance();
                }
                return _instance;
            }
        }

        private static void CreateInstance() {
            lock( _lock ) {
                if( null == _instance ) {
                    Type type = typeof( T );
                    // Passing true allows a non-public parameterless constructor, so T can hide
                    // its own.
                    _instance = Activator.CreateInstance( type, true ) as T;
                }
            }
        }
    }
}
