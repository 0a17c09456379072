/*
 * Wires the move axis: a CreateMoveAxis event runs CreateMoveAxisCommand, and MoveAxisView is
 * paired with MoveAxisMediator.
 */
using Assets.Scripts.App.Core;
using UnityEngine;

public class MoveAxisConfig : BaseConfig {
    public MoveAxisConfig() {

    }

    public override void Configure() {
        base.Configure();
        eventCommandMap.Map<CreateMoveAxisEvent>(CreateMoveAxisEvent.Type.CreateMoveAxis).ToCommand<CreateMoveAxisCommand>();
        mediatorMap.Map<MoveAxisView>().ToMediator<MoveAxisMediator>();
    }
}
