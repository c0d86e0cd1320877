/*
 * Turns a typed console command into an action: the text is split on spaces, the first word must
 * name an EFirstOrder member and the optional second an ESecondOrder member, and DisposeOrder
 * dispatches on the first word to one handler per command. The constructor attaches a
 * GL_ConsoleOrder component to the given GameObject and passes it this manager. Calls run
 * ReceiveOrderSingle, then ParseOrder, then DisposeOrder. Handlers such as AddShip read later
 * words from the shared orderList, so they depend on ParseOrder having filled it first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class GL_ConsoleOrderManage {
    //当前选择的船的UID
    private long curShipUID;

    public GL_ConsoleOrder consoleOrder;

	// 序数
	private List<string> orderList = new List<string>();

	public GL_ConsoleOrderManage(GameObject obj) {
        consoleOrder = obj.AddComponent<GL_ConsoleOrder>();

        consoleOrder.Init(this);
	}

    /// <summary>
    /// Returns false when any step of parsing or handling throws, true otherwise.
    /// </summary>
    public bool ReceiveOrderSingle(string order) {
		return ParseOrder(order);
	}

	private bool ParseOrder(string order, long shipUID = 0) {
		bool result = true;
        orderList.Clear();
        try {
            // Split uses single spaces, so "add enemy 205 3" gives four words. A doubled space
            // gives an empty word, which Enum.Parse rejects if it falls in the first two places.
            string[] tmpArray = order.Split(' ');
            orderList = new List<string>(tmpArray);
            DisposeOrder();
        }
        catch (Exception) {
            // The exception is swallowed, so the caller only sees false.
            return false;
        }

		return result;
	}

	//处理序数
	private void DisposeOrder() {
        // Enum.Parse is case-sensitive here, so "Add" fails where "add" succeeds. An unknown name
        // throws and ends in ParseOrder's catch.
        EFirstOrder first = (EFirstOrder)Enum.Parse(typeof(EFirstOrder), orderList[0]);
        // A one-word command such as "cooldown" leaves second as none.
        ESecondOrder second = ESecondOrder.none;
        if (orderList.Count > 1)
        {
            second = (ESecondOrder)Enum.Parse(typeof(ESecondOrder), orderList[1]);
        }

        // A first order with no case below does nothing, and the command still returns true.
        switch (first)
        {
            case EFirstOrder.add:
                AddLogic(second);
                break;
            case EFirstOrder.kill:
                KillLogic(second);
                break;
            case EFirstOrder.invincible:
                InvincibleLogic(second);
                break;
            case EFirstOrder.cooldown:
                NoCoolDownLogic();
                break;
            case EFirstOrder.AI:
                AIControl(second);
                break;
            case EFirstOrder.MatchBattle:
                MatchBattle();
                break;
            case EFirstOrder.BulletTest:
                BulletTest(second);
                break;
            case EFirstOrder.UAVTest:
                TestUAV(second);
                break;
            case EFirstOrder.action:
                TestAction(second);
                break;
            case EFirstOrder.test:
                TestLogic(second);
                break;
            case EFirstOrder.audio:
                PlayAudio(second);
                break;
            case EFirstOrder.simKey:
                TestSimKey(second);
                break;
        }
    }

	private void AddLogic(ESecondOrder sOrder) {
        switch (sOrder)
        {
            case ESecondOrder.self:
            case ESecondOrder.team:
            case ESecondOrder.enemy:
                AddShip(sOrder);
                break;
            case ESecondOrder.all:
                break;
            case ESecondOrder.item:
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// The third word is the id (101 when absent) and the fourth is the count (1 when absent). "add
	/// enemy 205 3" gives id 205 and num 3, while "add enemy" gives 101 and 1.
	/// </summary>
	private void AddShip(ESecondOrder sOrder) {
        int id = 0;
        int num = 1;
        if (2 >= orderList.Count)
        {
            //默认->krys
            id = 101;
        }
        else
        {
            // A non-numeric word makes int.Parse throw, which ParseOrder turns into false.
            id = int.Parse(orderList[2]);
        }
        if (3 < orderList.Count)
        {
            num = int.Parse(orderList[3]);
        }
        // A count of zero or less runs no iterations.
        for (int i = 0; i < num; i++)
        {
        }
	}

	private void KillLogic(ESecondOrder sOrder) {
        switch (sOrder)
        {
            case ESecondOrder.self:
                break;
            case ESecondOrder.enemy:
                break;
            case ESecondOrder.team:
                break;
            case ESecondOrder.all:
                break;
            case ESecondOrder.item:
                break;
            default:
                break;
        }
	}

	private void InvincibleLogic(ESecondOrder sOrder) {
	}

	private void NoCoolDownLogic() {
	}

	private void AIControl(ESecondOrder sOrder) {
	}

    private void MatchBattle() {
    }

    private void BulletTest(ESecondOrder sOrder) {

    }

    private void TestUAV(ESecondOrder sOrder) {

    }

    private void TestLogic(ESecondOrder sOrder) {

    }

    private void TestAction(ESecondOrder sOrder) {
        switch (sOrder)
        {
            case ESecondOrder.none:
                break;
            case ESecondOrder.self:
                break;
            case ESecondOrder.team:
                break;
            case ESecondOrder.enemy:
                break;
            case ESecondOrder.all:
                break;
            case ESecondOrder.item:
                break;
            default:
                break;
        }
    }

    private void PlayAudio(ESecondOrder sOrder) {

    }

    private void TestSimKey(ESecondOrder sOrder) {
        switch (sOrder)
        {
            case ESecondOrder.none:
                break;
            case ESecondOrder.self:
                break;
            case ESecondOrder.team:
                break;
            case ESecondOrder.enemy:
                break;
            case ESecondOrder.all:
                break;
            case ESecondOrder.item:
                break;
            default:
                break;
        }
    }
}
