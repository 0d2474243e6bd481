using UnityEngine;

public delegate void Invokable();
