// Init phase of the play scene's managers and parts; the generic forms hand a part its owner or data.
public interface IInitializable
{
    void Init();
}

public interface IInitializable<in T>
{
    void Init(T t);
}

public interface IInitializable<in T1, in T2>
{
    void Init(T1 t1, T2 t2);
}

public interface IInitializable<in T1, in T2, in T3>
{
    void Init(T1 t1, T2 t2, T3 t3);
}
